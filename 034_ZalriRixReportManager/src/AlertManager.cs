/*
 * Runs stored alert queries against a database and delivers their results as dashboard records and
 * emails. ProcessAlerts takes a list of AlertQuery settings and, for each one, decides whether it
 * is active and due and saves its next-run date. It then checks menu security and turns the stored
 * field, sort and criteria strings into a Select statement. It reads the rows, formats them into a
 * text body and a separator-delimited grid, and hands the resulting Notification to the Send
 * helpers that the AlertOutput names. Last it writes the alert's last-run date. A test run skips
 * scheduling, criteria and logging, stops after three rows and leaves its results in the public
 * test fields.
 */
using System;
using System.Collections.Generic;
using System.Text;

using NorveTor.SQL;
using NorveTor.SQL.Exceptions;

using Sage.Diagnostics;
using Sage.Environment;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.ReportManager
{
    #region AlertManager

    /// <summary>
    /// Instances carry only the test-result fields. The scheduling, naming and security helpers are
    /// static, so they can be used without an instance.
    /// </summary>
    public class AlertManager
    {
        /// <summary>
        /// Only Active lets an alert run without a snooze check. ProcessAlerts skips both Disabled
        /// and Undefined. Active's numeric value is 1, which is the value written to the status
        /// column when a snooze ends.
        /// </summary>
        public enum QueryStatus
        {
            Undefined = default,
            Active,
            Snoozed,
            Disabled
        }

        /// <summary>
        /// Sets how DayOfWeekDayOfMonth is read. Daily ignores it. Weekly reads it as a DayOfWeek
        /// number, with Sunday as 0. Monthly reads it as a day of the month, clamped to the month's
        /// length.
        /// </summary>
        public enum QueryFrequency
        {
            Daily = default,
            Weekly,
            Monthly
        }

        /// <summary>
        /// Each value combines up to three targets: the owner's dashboard, another user's dashboard
        /// and email. ProcessAlerts decodes them with switch statements rather than flags, so a new
        /// value must be added to those switches and to GetAlertOutputName.
        /// </summary>
        public enum AlertOutput
        {
            None = default,
            Email,
            MyDashboard,
            EmailAndMyDashboard,
            OtherDashboard,
            OtherDashboardAndMyDashboard,
            OtherDashboardAndEmail,
            OtherDashboardAndEmailAndMyDashboard,
        }

        /// <summary>
        /// Holds one stored alert definition. Fields, SortFields and SelectFields are
        /// comma-separated field lists. A foreach over a list of these structs yields copies, so
        /// the two address Lists are the only members shared with the Notification built from one.
        /// </summary>
        public struct AlertQuery
        {
            public decimal RecordNumber;
            public string QueryName;
            public Database Database;
            public string User;
            public QueryStatus Status;
            public QueryFrequency Frequency;
            public int DayOfWeekDayOfMonth;
            public string PrimaryTable;
            public string Tables;
            public string Fields;
            public string SortFields;
            public string SelectFields;
            /// <summary>
            /// For each select field, in order, this holds six tokens: an and/or connector, a left
            /// parenthesis, a comparison, a first value, a second value and a right parenthesis.
            /// The tokens are separated by tabs or by '¥'.
            /// </summary>
            public string SelectValues;
            public string EmailSubject;
            public string EmailMessage;
            public AlertOutput Output;
            public string OtherUsersDashboard;
            public System.Net.Mail.MailPriority EmailPriority;
            public bool RequestReadReceipt;
            public List<string> EmailToAddresses;
            public List<string> EmailCcAddresses;
            /// <summary>
            /// These are date strings read through MBDate. If MbIsDate rejects a value,
            /// ProcessAlerts falls back to today's date. So an empty NextRun counts as due, and an
            /// empty SnoozeUntil counts as an expired snooze.
            /// </summary>
            public string LastRun;
            public string NextRun;
            public string SnoozeUntil;
        }

        /// <summary>
        /// Carries the formatted result of one alert to the dashboard and email senders. Details is
        /// the text body with one label per line. DisplayGridData holds the same values joined by
        /// the CHR165 field separator and the CHR167 row separator. EmailMessage is the body,
        /// preceded by the alert's own message when it has one.
        /// </summary>
        public struct Notification
        {
            public string Description;
            public string Details;
            public string DisplayFields;
            public string DisplayGridData;
            public string EmailSubject;
            public string EmailMessage;
            public List<string> EmailToAddresses;
            public List<string> EmailCcAddresses;
            public System.Net.Mail.MailPriority EmailPriority;
            public bool RequestReadReceipt;
            public decimal QueryRecordNumber;
            public string OtherUsersDashboard;
        }

        /// <summary>
        /// Only test runs of ProcessAlerts write these three fields, and nothing resets them. A
        /// caller that reuses one instance should read them right after each test. testNotification
        /// is set when the test finds rows and the output includes a dashboard or email.
        /// </summary>
        public Notification testNotification = new Notification();
        /// <summary>
        /// isTestEmailSuccessfull and testReturnMessage change only when the tested alert's output
        /// includes email. testReturnMessage keeps the last failure text even after a later
        /// success.
        /// </summary>
        public bool isTestEmailSuccessfull = false;
        public string testReturnMessage = string.Empty;

        #region Static Methods

        /// <summary>
        /// Returns an AlertQuery with empty strings and new lists in place of the struct's null
        /// defaults, because ProcessAlerts calls Length, Replace and Split on these strings without
        /// null checks. Database stays null and Status stays Undefined. The caller must set both: a
        /// null Database throws when ProcessAlerts calls CreateConnection, and an Undefined status
        /// is skipped as disabled.
        /// </summary>
        public static AlertQuery InitializeAlert()
        {
            AlertQuery alert = new AlertQuery();

            alert.Database = null;
            alert.RecordNumber = 0.0M;
            alert.QueryName = string.Empty;
            alert.User = string.Empty;
            alert.Status = QueryStatus.Undefined;
            alert.Frequency = QueryFrequency.Daily;
            alert.DayOfWeekDayOfMonth = 0;
            alert.PrimaryTable = string.Empty;
            alert.Tables = string.Empty;
            alert.Fields = string.Empty;
            alert.SortFields = string.Empty;
            alert.SelectFields = string.Empty;
            alert.SelectValues = string.Empty;
            alert.EmailSubject = string.Empty;
            alert.EmailMessage = string.Empty;
            alert.Output = AlertOutput.None;
            alert.OtherUsersDashboard = string.Empty;
            alert.EmailPriority = System.Net.Mail.MailPriority.Normal;
            alert.RequestReadReceipt = false;
            alert.EmailToAddresses = new List<string>();
            alert.EmailCcAddresses = new List<string>();
            alert.LastRun = string.Empty;
            alert.NextRun = string.Empty;
            alert.SnoozeUntil = string.Empty;

            return alert;
        }

        /// <summary>
        /// Collapses the eight outputs into three labels. Email with no dashboard gives 'Email',
        /// any dashboard-only combination gives 'Dashboard', and any mix gives 'Dashboard &amp;
        /// Email'. None, and any numeric value outside the enum, keep the 'Undefined' default.
        /// </summary>
        public static string GetAlertOutputName(AlertOutput output)
        {
            string outputString = "Undefined";

            switch (output)
            {
                case AlertOutput.Email:
                    {
                        outputString = "Email";
                        break;
                    }
                case AlertOutput.MyDashboard:
                case AlertOutput.OtherDashboard:
                case AlertOutput.OtherDashboardAndMyDashboard:
                    {
                        outputString = "Dashboard";
                        break;
                    }
                case AlertOutput.EmailAndMyDashboard:
                case AlertOutput.OtherDashboardAndEmail:
                case AlertOutput.OtherDashboardAndEmailAndMyDashboard:
                    {
                        outputString = "Dashboard & Email";
                        break;
                    }
            }

            return outputString;
        }

        #endregion

        /////////////////////////////////////////////////////////////////////
        ////   Alerting                                                  ////
        //                                                               //
        // Basic logic:                                                  //
        // a) Read the alert's settings                                  //
        // b) Check whether it is active. If not, exit the alert and log //
        // c) Check whether it is due to run. If not, exit the alert     //
        // d) Check the security settings. If violated, exit the alert   //
        // e) Proceed to generate and send the notification              //
        // f) Update the alert's interval                                //
        // Repeat this process until all the alerts are completed        //
        /////////////////////////////////////////////////////////////////////

        public void ProcessAlerts(List<AlertQuery> alertQueries)
        {
            // Runs the normal scheduled path. The failure message and return value are thrown
            // away, so problems show only through AlertLoggingHandler events.
            bool isTest = false;
            string failureMessage = string.Empty;

            ProcessAlerts(alertQueries, isTest, out failureMessage);
        }

        /// <summary>
        /// Handles the alerts in list order, each with its own connection, which is disposed on
        /// every continue. In test mode it returns false, with the reason in failureMessage, when
        /// the query is incomplete, invalid or refused by Rpt_Chk_Scr. In a real run it returns
        /// false only when the last-run update fails. Otherwise it returns true, even when single
        /// alerts were skipped or their sends failed; those outcomes are only logged.
        /// </summary>
        public bool ProcessAlerts(List<AlertQuery> alertQueries, bool isTest, out string failureMessage)
        {
            failureMessage = string.Empty;

            // One FldPrp is shared by every criteria and heading lookup below. Each use reads it
            // right after its own Dbs_Get_Prp_New call.
            MiddleMan.FldPrp fldPrp = new MiddleMan.FldPrp();

            if (!isTest)
            {
                if (alertQueries.Count == 1)
                    AlertLoggingHandler.AddEvent(EventTypes.ProcessStarted, "There is one alert query to process");
                else
                    AlertLoggingHandler.AddEvent(EventTypes.ProcessStarted, "There are " + alertQueries.Count.ToString() + " alert queries to process");
            }

            foreach (AlertQuery alertQuery in alertQueries)
            {
                // This connection carries the schedule writes, the period-zero criteria, the email
                // settings and the last-run write. The query itself runs through
                // Database.ReadData, and dashboard inserts open connections of their own.
                using (NorveTor.SQL.Connection connection = alertQuery.Database.CreateConnection())
                {
                    // Only real runs apply the schedule and status checks. A test run goes
                    // straight to security and query building, as if the alert were active and
                    // due.
                    if (!isTest)
                    {
                        bool isDue = false;
                        DateTime nextRunDate = DateTime.Today;

                        {
                            int day = 0;
                            int month = 0;
                            int year = 0;

                            // If NextRun is not a valid date, nextRunDate stays today, so the
                            // alert counts as due. For Monthly the stored day is replaced by
                            // DayOfWeekDayOfMonth clamped to that month's length; for example, a
                            // target day of 31 in a 30-day month becomes the 30th.
                            if (MBDate.MbIsDate(alertQuery.NextRun))
                            {
                                year = MBDate.GetYearValue(alertQuery.NextRun);
                                month = MBDate.GetMonthValue(alertQuery.NextRun);
                                if (alertQuery.Frequency == QueryFrequency.Monthly)
                                {
                                    int daysInMonth = DateTime.DaysInMonth(year, month);
                                    if (alertQuery.DayOfWeekDayOfMonth > daysInMonth)
                                        day = daysInMonth;
                                    else
                                        day = alertQuery.DayOfWeekDayOfMonth;
                                }
                                else
                                    day = MBDate.GetDayValue(alertQuery.NextRun);

                                nextRunDate = new DateTime(year, month, day);
                            }

                            int snoozeMonth = 0;
                            int snoozeDay = 0;
                            int snoozeYear = 0;
                            DateTime snoozeUntilDate = DateTime.Today;

                            // An unreadable SnoozeUntil leaves snoozeUntilDate at today, which the
                            // snooze check below treats as expired.
                            if (MBDate.MbIsDate(alertQuery.SnoozeUntil))
                            {
                                snoozeMonth = MBDate.GetMonthValue(alertQuery.SnoozeUntil);
                                snoozeDay = MBDate.GetDayValue(alertQuery.SnoozeUntil);
                                snoozeYear = MBDate.GetYearValue(alertQuery.SnoozeUntil);
                                snoozeUntilDate = new DateTime(snoozeYear, snoozeMonth, snoozeDay);
                            }

                            // As soon as the alert is found due, the next-run date is recalculated
                            // and saved, before its status is checked. So a disabled or
                            // still-snoozed alert that is due also has its next run moved forward.
                            // CalculateNextRunDate gets no database here, so a Daily alert always
                            // moves to tomorrow, and a Weekly or Monthly alert whose day is today
                            // moves a full week or month ahead.
                            if (nextRunDate.Date <= DateTime.Today.Date)
                            {
                                isDue = true;

                                ////////////////////////////////////////////////
                                //  Found it's due to run                     //
                                //  Now, recalculate the next run date        //
                                ////////////////////////////////////////////////
                              
                                nextRunDate = CalculateNextRunDate(alertQuery.Frequency, alertQuery.DayOfWeekDayOfMonth);

                                // Only the nxtrun column is written, in the altqry row whose
                                // recnum equals the alert's RecordNumber.
                                List<RecordDataInfo> writeData = new List<RecordDataInfo>();
                                writeData.Add(new RecordDataInfo("nxtrun", MBDate.FormatDate(nextRunDate)));

                                try
                                {
                                    // Save the data
                                    using (Transaction transaction = connection.BeginTransaction())
                                    {
                                        // If this save fails, the error is logged and the alert is
                                        // skipped for this run: nothing is sent and its last-run
                                        // date stays unchanged.
                                        MiddleMan.IsUpdatedRecord(transaction, "altqry", writeData, alertQuery.RecordNumber.ToString(), "recnum");
                                        transaction.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex);
                                    AlertLoggingHandler.AddEvent(EventTypes.SQLServerDataUpdateError, ex.Message, alertQuery.QueryName);
                                    continue;
                                }
                            }
                        
                            ////////////////////////////////////////////////
                            //  Validate Alert status                     //
                            ////////////////////////////////////////////////

                            if (alertQuery.Status == QueryStatus.Disabled ||
                                alertQuery.Status == QueryStatus.Undefined)
                            {
                                // Disabled and Undefined alerts are logged and skipped here, after
                                // any next-run update above has already been committed.
                                AlertLoggingHandler.AddEvent(EventTypes.AlertDisabled, string.Empty, alertQuery.QueryName);
                                continue;
                            }
                            else if (alertQuery.Status == QueryStatus.Snoozed)
                            {
                                // An expired snooze is cleared in the stored record: status goes
                                // back to 1, the value of Active, and snzdte is emptied. The alert
                                // then goes through the normal due check. A snooze that has not
                                // expired is logged with its date, and the alert is skipped
                                // whether or not it is due.
                                if (snoozeUntilDate.Date <= DateTime.Today.Date)
                                {
                                    List<RecordDataInfo> writeData = new List<RecordDataInfo>();
                                    // Both columns are written in one transaction, keyed by recnum
                                    // like the next-run update.
                                    writeData.Add(new RecordDataInfo("status", "1"));
                                    writeData.Add(new RecordDataInfo("snzdte", ""));

                                    try
                                    {
                                        // Save the data
                                        using (Transaction transaction = connection.BeginTransaction())
                                        {
                                            MiddleMan.IsUpdatedRecord(transaction, "altqry", writeData, alertQuery.RecordNumber.ToString(), "recnum");
                                            transaction.Commit();
                                        }
                                    }
                                    catch (SQLException ex)
                                    {
                                        Log.Exception(ex);
                                        AlertLoggingHandler.AddEvent(EventTypes.SQLServerDataUpdateError, ex.Message, alertQuery.QueryName);
                                        // If the write fails, the alert is skipped and stays
                                        // snoozed in storage, so the next pass tries to clear the
                                        // snooze again.
                                        continue;
                                    }

                                    // Clearing the snooze does not make the alert due. It runs now
                                    // only if NextRun had already arrived.
                                    if (!isDue)
                                    {
                                        AlertLoggingHandler.AddEvent(EventTypes.AlertNotDue, alertQuery.NextRun, alertQuery.QueryName);
                                        continue;
                                    }
                                }
                                else
                                {
                                    AlertLoggingHandler.AddEvent(EventTypes.AlertSnoozed, alertQuery.SnoozeUntil, alertQuery.QueryName);
                                    continue;
                                }
                            }
                            else if (!isDue)
                            {
                                // Active alerts that are not due are logged with their stored
                                // NextRun and skipped.
                                AlertLoggingHandler.AddEvent(EventTypes.AlertNotDue, alertQuery.NextRun, alertQuery.QueryName);
                                continue;
                            }
                        }
                    }


                    /////////////////////////////////////////////////////////
                    //  Check Menu Level Security                          //
                    /////////////////////////////////////////////////////////

                    string menuString = string.Empty;

                    // Passing false checks the owner's rights rather than those of the other
                    // dashboard user. On refusal, menuString holds the hyphen-joined menu numbers
                    // for the log text.
                    if (!CheckMenuLevelSecurityForAlertQuery(alertQuery.Database, alertQuery, out menuString, false))
                    {
                        AlertLoggingHandler.AddEvent(EventTypes.SecurityViolation, "This query requires access to menu " + menuString + " but you do not have access to that menu.", alertQuery.QueryName);
                        continue;
                    }

                    /////////////////////////////////////////////////////////
                    //  Build  Query                                       //
                    /////////////////////////////////////////////////////////

                    string alertTables = alertQuery.Tables;
                    string alertFields = alertQuery.Fields;
                    string alertSortFields = alertQuery.SortFields;
                    string alertSelectFields = alertQuery.SelectFields;
                    string alertSelectValues = alertQuery.SelectValues;

                    // Converting '¥' to a tab lets the parser below split SelectValues on tabs
                    // only, whichever separator was stored.
                    alertSelectValues = alertSelectValues.Replace("¥", "\t");

                    // build sort fields into fields
                    string fieldsToParse = alertSortFields;
                    StringBuilder sb = new StringBuilder();
                    // Each sort field not already found in Fields is put in front, so the Select
                    // returns the extra sort columns first. With Fields 'a,b' and SortFields
                    // 'c,a', alertFields becomes 'c,a,b'. The later sortOffset of 1 then skips the
                    // 'c' column when the body is built.
                    while (fieldsToParse.Length > 0)
                    {
                        // Str_Nxt_Str is handed fieldsToParse by reference; the loop ends when
                        // that string is empty.
                        string field = MBString.Str_Nxt_Str(1, ref fieldsToParse, ",");
                        if (!alertFields.Contains(field))
                        {
                            sb.Append(field + ",");
                        }
                    }
                    alertFields = sb.ToString() + alertFields;

                    // Build query
                    int selectCount = 0;
                    string field1 = string.Empty;
                    string andor = string.Empty;
                    string comparison = string.Empty;
                    string value1 = string.Empty;
                    string value2 = string.Empty;
                    string leftParen = string.Empty;
                    string rightParen = string.Empty;

                    // criteriaCount stays 0 except after a Between line with no second value,
                    // which sets it to -1. The connector check below adds and/or only when it is
                    // 0.
                    int criteriaCount = 0;

                    StringBuilder queryCriteria = new StringBuilder();
                    queryCriteria.Append(string.Empty);

                    // Criteria are applied only in real runs. A test run selects from the tables
                    // with no Where clause and shows the first rows found.
                    if (!isTest)
                    {
                        // The two lists stay aligned only because each select field takes exactly
                        // six tokens from alertSelectValues, in the order named in the AlertQuery
                        // layout.
                        while (alertSelectFields.Length > 0)
                        {
                            selectCount++;
                            field1 = MBString.Str_Nxt_Str(1, ref alertSelectFields, ",");
                            andor = MBString.Str_Nxt_Str(1, ref alertSelectValues, "\t");
                            leftParen = MBString.Str_Nxt_Str(1, ref alertSelectValues, "\t");
                            comparison = MBString.Str_Nxt_Str(1, ref alertSelectValues, "\t");
                            value1 = MBString.Str_Nxt_Str(1, ref alertSelectValues, "\t");
                            value2 = MBString.Str_Nxt_Str(1, ref alertSelectValues, "\t");
                            rightParen = MBString.Str_Nxt_Str(1, ref alertSelectValues, "\t");

                            // Replace needed to match report's criteria settings
                            comparison = comparison.Replace("Equal", "=");
                            // The order matters. 'Greater or =' and 'Less or =' must be replaced
                            // before plain 'Greater' and 'Less', or they would become '> or ='.
                            // The 'Equal' replace does not touch 'Not equal' because Replace
                            // matches case.
                            comparison = comparison.Replace("Greater or =", ">=");
                            comparison = comparison.Replace("Less or =", "<=");
                            comparison = comparison.Replace("Greater", ">");
                            comparison = comparison.Replace("Less", "<");
                            comparison = comparison.Replace("Not equal", "<>");

                            // Zero comparisons carry no typed value. 'Equal Zero' has already
                            // become '= Zero' and here turns into '=' with value1 forced to '0'.
                            // 'Not equal Zero' likewise becomes '<>' with '0'.
                            if (comparison.IndexOf("<> Zero") >= 0 || comparison.IndexOf("= Zero") >= 0)
                            {
                                comparison = comparison.Replace("<> Zero", "<>");
                                comparison = comparison.Replace("= Zero", "=");
                                value1 = "0";
                            }

                            // If there isn't a value then ignore this line.
                            if (value1.Trim() != "")
                            {
                                // Check for a BETWEEN with no value2
                                if (comparison == "Between" && value2.Trim() == "")
                                {
                                    criteriaCount = -1; // this will terminate the generating of the notification.
                                }
                                else
                                {
                                    // Get properties of filter field to check if and for data need modification
                                    MiddleMan.Dbs_Get_Prp_New(ref field1, ref fldPrp);

                                    // The connector joins this criterion to the previous one only
                                    // when something has already been written and criteriaCount is
                                    // still 0, so the first written criterion never gets one. For
                                    // example, fields x and y with connectors '' and 'And' and
                                    // values 1 and 2 give 'x = 1 And y = 2'.
                                    if (andor != "" && selectCount > 1 && criteriaCount == 0 && queryCriteria.ToString() != "")
                                    {
                                        queryCriteria.Append(" "+andor + " " );
                                    }

                                    // Because criteriaCount is reset here, a -1 from a Between
                                    // line with no second value affects only the connector of the
                                    // next criterion that is appended.
                                    criteriaCount = 0;

                                    // FldTyp decides how the value is written. Text-like types
                                    // become quoted comparisons, 'Y' compares one letter, and 'D'
                                    // becomes a #date# literal. All other types are inserted
                                    // unquoted as numbers, lists or period criteria.
                                    switch (fldPrp.FldTyp)
                                    {
                                        case "A": // Character field
                                        case "C": // Combo field
                                        case "F": // Filename
                                        case "G": // Glossary
                                        case "I": // Identifier
                                        case "P": // Path
                                        case "R": // Routine
                                        case "S": // Serial number
                                        case "T": // Telephone number
                                        case "Z": // Zipcode
                                            {
                                                // Pads value1 with spaces to the field length; for
                                                // example, 'AB' in a 5-character field gets three
                                                // spaces added. For n of 1 or more, '
                                                // '.ToString().PadLeft(n) gives n spaces.
                                                if (value1.Length < fldPrp.FldLen)
                                                    value1 = value1 + ' '.ToString().PadLeft(fldPrp.FldLen - value1.Length);

                                                // Check for wildcard search parameter
                                                if (value1.Trim().EndsWith("*"))
                                                {
                                                    // A trailing '*' makes a prefix match. For 'AB*',
                                                    // only 'AB', the text before the first '*', is kept,
                                                    // and the padding added above is dropped along with
                                                    // the rest.
                                                    value1 = value1.Substring(0, value1.IndexOf('*'));
                                                    if (comparison == "Contains")
                                                    {
                                                        // 'Contains' is written as field $ 'text', with
                                                        // double quotes removed and the value trimmed. Every
                                                        // other comparison uses UCase$(field) against the
                                                        // upper-cased value, so text matching ignores case.
                                                        queryCriteria.Append(leftParen + field1 + " $ '" + value1.Replace("\"", "").Trim() + "'" + rightParen);
                                                    }
                                                    else
                                                    {
                                                        queryCriteria.Append(leftParen + "UCase$(" + field1 + ") " + comparison + " '" + value1.ToUpper() + " '" + rightParen);
                                                    }
                                                }
                                                else
                                                {
                                                    // With no wildcard, Str_Pad_Wrd pads the value to
                                                    // FldLen before it is compared.
                                                    value1 = MBString.Str_Pad_Wrd(value1, fldPrp.FldLen, false);
                                                    if (comparison == "Contains")
                                                    {
                                                        queryCriteria.Append(leftParen + field1 + " $ '" + value1.Replace("\"", "").Trim() + "'" + rightParen);
                                                    }
                                                    else
                                                    {
                                                        queryCriteria.Append(leftParen +"UCase$(" + field1 + ") " + comparison + " '" + value1.ToUpper() + " '" + rightParen);
                                                    }
                                                }
                                                break;
                                            }
                                        case "Y": // Yes/No field
                                            {
                                                // Only the first character of a Yes/No value is kept
                                                // and upper-cased, so 'yes' becomes 'Y'. Math.Min
                                                // keeps the Substring length within the string.
                                                queryCriteria.Append(leftParen + field1 + " " + comparison + " '" + value1.Substring(0, Math.Min(value1.Length, 1)).ToUpper() + " '" + rightParen);
                                                break;
                                            }
                                        case "D": // Date field
                                            {
                                                int y = 0;
                                                string begin = string.Empty;
                                                string end = string.Empty;
                                                DateTime now;

                                                // A 'During' comparison turns a named period into a
                                                // Between over two dates. 'NEXT' and 'LAST' shift
                                                // the range by one week or month. Any other text
                                                // containing WEEK or MONTH gives the current one.
                                                if (comparison.ToUpper().Contains("DURING"))
                                                {
                                                    comparison = "Between";
                                                    if (value1.ToUpper().Contains("WEEK"))
                                                    {
                                                        now = DateTime.Today;
                                                        // DayOfWeek counts Sunday as 0, so start is this
                                                        // week's Sunday and final is the Saturday six days
                                                        // later. On a Wednesday, start is three days back.
                                                        // 'LAST WEEK' then moves both ends back seven days.
                                                        DateTime start = now.AddDays(-(int)DateTime.Today.DayOfWeek);
                                                        DateTime final = start.AddDays(6.0);

                                                        if (value1.Trim().ToUpper() == "NEXT WEEK")
                                                            y = 1;
                                                        else if (value1.Trim().ToUpper() == "LAST WEEK")
                                                            y = -1;

                                                        begin = MBDate.FormatDate(start.AddDays(y * 7));
                                                        end = MBDate.FormatDate(final.AddDays(y * 7));
                                                    }
                                                    else if (value1.ToUpper().Contains("MONTH"))
                                                    {
                                                        if (value1.Trim().ToUpper() == "NEXT MONTH")
                                                            y = 1;
                                                        else if (value1.Trim().ToUpper() == "LAST MONTH")
                                                            y = -1;

                                                        now = DateTime.Today;
                                                        // AddMonths(y) picks the target month, and start and
                                                        // final are its first and last days. In a 30-day
                                                        // target month the range runs from day 1 to day 30.
                                                        DateTime temp = now.AddMonths(y);
                                                        DateTime start = new DateTime(temp.Year, temp.Month, 1);
                                                        DateTime final = new DateTime(temp.Year, temp.Month, DateTime.DaysInMonth(temp.Year, temp.Month));

                                                        begin = MBDate.FormatDate(start);
                                                        end = MBDate.FormatDate(final);
                                                    }
                                                    // Writes 'field Between #begin# AND #end#'. The
                                                    // break skips the relative-day handling below.
                                                    queryCriteria.Append(leftParen + field1 + " " + comparison + " #" + begin + "# AND #" + end + "#" + rightParen);
                                                    break;
                                                }

                                                // For relative days, 'DAYS IN FUTURE 10' gives y =
                                                // 10 from the text after its first 14 characters,
                                                // and 'DAYS IN PAST 10' gives -10 from the text
                                                // after 12 characters. Any other value leaves y at
                                                // 0, so the field is compared with today's date and
                                                // the typed value is not used.
                                                if (value1.ToUpper().StartsWith("DAYS IN FUTURE"))
                                                    y = (int)MBString.Str_Num_Val(value1.Substring(14));
                                                else if (value1.ToUpper().StartsWith("DAYS IN PAST"))
                                                    y = -(int)MBString.Str_Num_Val(value1.Substring(12));

                                                now = DateTime.Today;
                                                begin = MBDate.FormatDate(now.AddDays(y));
                                                queryCriteria.Append(leftParen + field1 + " " + comparison + " #" + begin + "#" + rightParen);
                                                break;
                                            }
                                        default:
                                            {
                                                // Without a value2, the criterion has one value: an
                                                // In List, a period-table field or a plain unquoted
                                                // comparison. With a value2, period fields get a
                                                // year-between criterion, and other fields become
                                                // 'field Between v1 AND v2'.
                                                if (value2 == "")
                                                {
                                                    if (comparison.ToUpper() == "IN LIST")
                                                    {
                                                        // '1,2,3' becomes '(field = 1 Or field = 2 Or field
                                                        // = 3)' after CleanInListText. A single value with
                                                        // no comma becomes 'field = n' through Str_Num_Val.
                                                        if (value1.IndexOf(',') >= 0)
                                                        {
                                                            value1 = MBString.CleanInListText(value1, "In List"); // removes $#@^& characters
                                                            
                                                            string orAppend = "";
                                                            
                                                            queryCriteria.Append(leftParen + "(");
                                                            
                                                            while (value1.Length > 0)
                                                            {
                                                                queryCriteria.Append(orAppend + (field1 + " = " + MBString.Str_Nxt_Str(1, ref value1, ",")));
                                                                orAppend = " Or ";
                                                            }
                                                            
                                                            queryCriteria.Append(")" + rightParen);
                                                        }
                                                        else
                                                            queryCriteria.Append(leftParen + field1 + " = " + MBString.Str_Num_Val(value1).ToString().Trim() + rightParen);
                                                    }
                                                    else if (MiddleMan.IsPeriodTableDotField(field1))
                                                    {
                                                        // ReportUtilities builds the criteria for period
                                                        // fields. Only the '= 0' case needs the connection;
                                                        // the others are built from the field, the
                                                        // comparison and the value alone.
                                                        if ((value1 == "0") && (comparison == "="))
                                                            queryCriteria.Append(ReportUtilities.GetPeriodZeroCriteria(connection, field1));
                                                        else
                                                            queryCriteria.Append(ReportUtilities.GetPeriodYearCriteria( field1, comparison,  value1));
                                                    }
                                                    else
                                                        queryCriteria.Append(leftParen + field1 + " " + comparison + " " + value1 + rightParen);
                                                }
                                                else if (MiddleMan.IsPeriodTableDotField(field1))
                                                    queryCriteria.Append(leftParen + ReportUtilities.GetPeriodYearBetweenCriteria(field1,  value1,  value2) + rightParen);
                                                else
                                                    queryCriteria.Append(leftParen + field1 + " " + comparison + " " + value1 + " AND " + value2 + rightParen);
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                    }

                    // Since sort fields are put in front of the display fields, this triggers only
                    // when neither Fields nor SortFields added anything.
                    if (alertFields.Length == 0)
                    {
                        // For test, return the message. Otherwise, log the problem
                        if (isTest)
                        {
                            failureMessage = "The alert's query is incomplete. Return to 'Alert Wizard Step 3 of 5: Layout the Alert's Notification' and select fields to include in the alert's notification.";
                            return false;
                        }
                        else
                            AlertLoggingHandler.AddEvent(EventTypes.CustomErrorMsg, "The alert's query is incomplete. Edit the alert in Sage 100 Contractor and select fields to include in the alert's notification on the 'Alert Wizard Step 3 of 5: Layout the Alert's Notification' page.", alertQuery.QueryName);

                        continue;
                    }

                    string weirdField = string.Empty;
                    // Both the column list and the Where clause are checked against the alert's
                    // tables before the query runs. If the first check fails, the second is not
                    // run, so weirdField comes from whichever check failed. When it is not empty,
                    // the log names it as a deleted custom field.
                    if (!ReportUtilities.IsValidFieldList(alertFields, alertTables, out weirdField) || !ReportUtilities.IsValidWhereClause(queryCriteria.ToString(), alertTables, out weirdField))
                    {
                        // For test, return the message. Otherwise, log the problem
                        if (isTest)
                        {
                            failureMessage = "There is an undetermined problem with the alert's query.";
                            return false;
                        }
                        else
                        {
                            string customFieldString = string.Empty;
                            if (weirdField.Length > 0)
                                customFieldString = " The custom field " + weirdField + " has been deleted from the database.";

                            AlertLoggingHandler.AddEvent(EventTypes.CustomErrorMsg, "The alert's query is invalid." + customFieldString + " Edit the alert in Sage 100 Contractor, click Next on all the windows", alertQuery.QueryName);
                            continue;
                        }
                    }

                    /////////////////////////////////////////////////////////
                    //  Build Email                                        //
                    /////////////////////////////////////////////////////////

                    // Column headings of grid
                    string[] columnHeadings = alertQuery.Fields.Split(new char[] { ',' });
                    // Headings come from Fields only, not from the sort columns put in front, so
                    // there is one label for each shown value. fieldLengths gets each field's
                    // label from GetUserDefOrLocalizedDataIfExists, which chooses among the field,
                    // user and localized descriptions.
                    string[] fieldLengths = new string[columnHeadings.Length];
                    for (int i = 0; i < columnHeadings.Length; i++)
                    {
                        MiddleMan.Dbs_Get_Prp_New(ref columnHeadings[i], ref fldPrp);
                        fieldLengths[i] = ReportUtilities.GetUserDefOrLocalizedDataIfExists(fldPrp.FldDsc, fldPrp.UsrDsc, fldPrp.CanDsc);
                    }

                    // Generate the body of the email
                    string returnedData = "Select " + alertFields + " From " + alertTables;
                    // The statement takes the form 'Select c,a,b From t1,t2 Where ... Order By
                    // c,a', and the Where and Order By parts are added only when there is
                    // something to put in them.
                    if (queryCriteria.ToString() != "")
                        returnedData = returnedData + " Where " + queryCriteria.ToString();

                    if (alertSortFields.Length > 0)
                        returnedData = returnedData + " Order By " + alertSortFields;

                    string fieldString = alertFields + "," + alertQuery.SelectFields;

                    // Check for extra table joins for the display fields
                    try
                    {
                        StandardReports.Rpt_Chk_Scr(ref fieldString, true);
                    }
                    catch (CustomErrorException e)
                    {
                        Log.Exception(e);
                        string message = e.Message;

                        // The message is cut after 'was thrown.', which is 11 characters, to
                        // remove the exception's generic prefix. For example, 'Exception of type X
                        // was thrown. No access' becomes ' No access'.
                        int index = message.IndexOf("was thrown.");
                        if (index >= 0)
                            message = message.Substring(index + 11);

                        // For test, return the message. Otherwise, log the problem
                        if (isTest)
                        {
                            failureMessage = message;
                            return false;
                        }
                        else
                            AlertLoggingHandler.AddEvent(EventTypes.SecurityViolation, message, alertQuery.QueryName);

                        continue;
                    }
                    
                    StringBuilder body = new StringBuilder(); // need there to be seperate variable for the email as no need to standardize it however for display need to standardize it. 
                    StringBuilder grid = new StringBuilder();

                    int recordCount = 0;

                    // fieldCount counts the shown fields by the commas in Fields, so 'a,b' gives
                    // 2. sortOffset is the number of sort columns put in front of them in each
                    // result row.
                    int fieldCount = MBString.Str_Ins_Cnt(alertQuery.Fields, ",") + 1;
                    int sortOffset = MBString.Str_Ins_Cnt(alertFields, ",") - MBString.Str_Ins_Cnt(alertQuery.Fields, ",");
                    int tableCount = MBString.Str_Ins_Cnt(alertQuery.Tables, ",") + 1;

                    String[] queryData = new String[fieldCount + 1];
                    // ReadData runs the built statement on the Database itself, not on the loop's
                    // connection. This method does not catch exceptions from it, so a failure ends
                    // the whole run before lstrun is written.
                    RowData readData = alertQuery.Database.ReadData(returnedData);

                    List<string> dataStrings = readData.GetFieldData();

                    if (dataStrings.Count > 0)
                    {
                        foreach (string row in dataStrings)
                        {
                            queryData = MBString.ConvertToStringArray(row);

                            recordCount++;

                            // Row values are read starting at index 1 + sortOffset, so slot 0 of
                            // the converted row and the sort columns put in front are never shown.
                            // With one sort column and two fields, indexes 2 and 3 are read and
                            // matched with labels 0 and 1.
                            for (int i = 1; i <= fieldCount; i++)
                            {
                                // Each value adds a 'Label:  value' line to the body and a value
                                // followed by CHR165 to the grid. A row ends with a blank line in
                                // the body and CHR167 in the grid.
                                body.Append(fieldLengths[i - 1] + ":  " + queryData[i + sortOffset] + GlobalValues.CRLF);
                                grid.Append(queryData[i + sortOffset] + GlobalValues.CHR165);
                            }

                            body.Append(GlobalValues.CRLF);
                            grid.Append(GlobalValues.CHR167);

                            // A test stops after the third row, which is enough to show the
                            // layout.
                            if (isTest)
                            {
                                if (recordCount > 2)
                                    break;
                            }
                        }

                        // We need both versions of the body, first for display and second for emailing.
                        string emailBody = "Sage 100 Contractor automatically generated this alert notification from " + alertQuery.Database.Name + GlobalValues.CRLF2;
                        // The alert's own message, when it has one, comes before the record text.
                        // The email senders add the generated line naming the database later.
                        if (alertQuery.EmailMessage.Length > 0)
                            emailBody = alertQuery.EmailMessage + GlobalValues.CRLF2 + body.ToString();
                        else
                            emailBody = body.ToString();

                        if (!isTest)
                            AlertLoggingHandler.AddEvent(EventTypes.RecordsFound, recordCount.ToString(), alertQuery.QueryName);

                        // Send the notices that have been selected

                        // Display everything to the notification's popup
                        Notification notice = new Notification();
                        // notice gets the alert's To and Cc List objects themselves, not copies.
                        notice.Description = alertQuery.QueryName;
                        notice.Details = body.ToString();
                        notice.DisplayFields = alertQuery.Fields;
                        notice.DisplayGridData = grid.ToString();
                        notice.EmailSubject = alertQuery.EmailSubject;
                        notice.EmailMessage = emailBody;
                        notice.EmailPriority = alertQuery.EmailPriority;
                        notice.RequestReadReceipt = alertQuery.RequestReadReceipt;
                        notice.EmailToAddresses = alertQuery.EmailToAddresses;
                        notice.EmailCcAddresses = alertQuery.EmailCcAddresses;
                        notice.QueryRecordNumber = alertQuery.RecordNumber;
                        notice.OtherUsersDashboard = alertQuery.OtherUsersDashboard;

                        // isDashboard is true for every output except None and Email.
                        // isOutputtingEmail below is true for the four values that include Email.
                        // An output can set both.
                        bool isDashboard = false;
                        switch (alertQuery.Output)
                        {
                            case AlertOutput.MyDashboard:
                            case AlertOutput.EmailAndMyDashboard:
                            case AlertOutput.OtherDashboard:
                            case AlertOutput.OtherDashboardAndMyDashboard:
                            case AlertOutput.OtherDashboardAndEmail:
                            case AlertOutput.OtherDashboardAndEmailAndMyDashboard:
                                isDashboard = true;
                                break;
                        }

                        bool isOutputtingEmail = false;
                        switch (alertQuery.Output)
                        {
                            case AlertOutput.Email:
                            case AlertOutput.EmailAndMyDashboard:
                            case AlertOutput.OtherDashboardAndEmail:
                            case AlertOutput.OtherDashboardAndEmailAndMyDashboard:
                                isOutputtingEmail = true;
                                break;
                        }

                        if (isDashboard)
                        {
                            // A test run writes nothing to any dashboard. It only keeps the notice
                            // for the caller to display.
                            if (isTest)
                            {
                                testNotification = notice;
                            }
                            else
                            {
                                // The other user's dashboard is written whenever a name is stored
                                // and the output is any dashboard kind, even MyDashboard or
                                // EmailAndMyDashboard. The owner's dashboard is written only for
                                // the four values that name it.
                                if (notice.OtherUsersDashboard.Length > 0)
                                {
                                    if (SendNoticeToOtherUsersDashboard(alertQuery.Database, alertQuery.User, notice))
                                        AlertLoggingHandler.AddEvent(EventTypes.NotificationSentToOtherDashboard, string.Empty, alertQuery.QueryName, notice.OtherUsersDashboard);
                                    else
                                        AlertLoggingHandler.AddEvent(EventTypes.NotificationOtherDashboardFailed, string.Empty, alertQuery.QueryName, notice.OtherUsersDashboard);
                                }

                                switch (alertQuery.Output)
                                {
                                    case AlertOutput.MyDashboard:
                                    case AlertOutput.EmailAndMyDashboard:
                                    case AlertOutput.OtherDashboardAndMyDashboard:
                                    case AlertOutput.OtherDashboardAndEmailAndMyDashboard:
                                        {
                                            if (SendNoticeToMyDashboard(alertQuery.Database, alertQuery.User, notice))
                                                AlertLoggingHandler.AddEvent(EventTypes.NotificationSentToMyDashboard, string.Empty, alertQuery.QueryName);
                                            else
                                                AlertLoggingHandler.AddEvent(EventTypes.NotificationMyDashboardFailed, string.Empty, alertQuery.QueryName);

                                            break;
                                        }
                                }
                            }
                        }

                        if (isOutputtingEmail)
                        {
                            failureMessage = string.Empty;

                            // Send the email through an email client
                            if (isTest)
                            {
                                // A test email goes only to the owner's own address. The notice is
                                // stored in testNotification whether the send succeeds or fails.
                                if (SendTestToEmail(connection, alertQuery.User, notice, ref failureMessage))
                                {
                                    isTestEmailSuccessfull = true;
                                    testNotification = notice;
                                }
                                else
                                {
                                    isTestEmailSuccessfull = false;
                                    testNotification = notice;
                                    testReturnMessage = failureMessage;
                                }
                            }
                            else
                            {
                                // Real emails use the stored To and Cc lists. On failure, the
                                // reason returned in failureMessage is logged with the alert name.
                                if (SendNoticeToEmail(connection, alertQuery.User, notice, ref failureMessage))
                                    AlertLoggingHandler.AddEvent(EventTypes.NotificationSentToEmail, string.Empty, alertQuery.QueryName);
                                else
                                    AlertLoggingHandler.AddEvent(EventTypes.NotificationEmailFailed, failureMessage, alertQuery.QueryName);
                            }
                        }
                    }
                    else
                    {
                        // With no rows, no notice is built or sent. The alert still goes on to the
                        // last-run update.
                        if (!isTest)
                            AlertLoggingHandler.AddEvent(EventTypes.RecordsNotFound, string.Empty, alertQuery.QueryName);
                    }

                    // Update the alert...must do at end in case there was a database exception while executing query.

                    if (!isTest)
                    {
                        // Update last run time
                        try
                        {
                            // Save the data
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                // lstrun is set to MBDate.CurDte() for every non-test alert that
                                // gets this far, whether or not rows were found or a send
                                // succeeded.
                                MiddleMan.IsUpdatedField(transaction, "altqry", "lstrun", MBDate.CurDte(), alertQuery.RecordNumber.ToString(), "recnum", false);
                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            Log.Exception(ex);
                            AlertLoggingHandler.AddEvent(EventTypes.SQLServerDataUpdateError, ex.Message, alertQuery.QueryName);
                            // Returning here ends the method, so later alerts are not processed
                            // and the completion event is never logged.
                            return false;
                        }
                    }
                }
            }

            if (!isTest)
                AlertLoggingHandler.AddEvent(EventTypes.ProcessCompleted);

            return true;
        }

        /// <summary>
        /// Inserts one row into the alerts table for the alert's owner, with status 0, the current
        /// date, the text body and the grid fields and data. It opens its own connection and
        /// transaction. Success means AddNewParentRecord returned a value above zero; a
        /// SQLException is logged and reported as false.
        /// </summary>
        private bool SendNoticeToMyDashboard(NorveTor.SQL.Database database, string userName, Notification notice)
        {
            bool successful = false;

            List<RecordDataInfo> parent = new List<RecordDataInfo>();

            parent.Add(new RecordDataInfo("usrnme", userName));
            parent.Add(new RecordDataInfo("dscrpt", notice.Description));
            parent.Add(new RecordDataInfo("messge", notice.Details));
            parent.Add(new RecordDataInfo("altdte", MBDate.CurDte()));
            parent.Add(new RecordDataInfo("qryrec", notice.QueryRecordNumber.ToString()));
            parent.Add(new RecordDataInfo("status", "0"));
            parent.Add(new RecordDataInfo("grdfld", notice.DisplayFields));
            parent.Add(new RecordDataInfo("grddta", notice.DisplayGridData));
            parent.Add(new RecordDataInfo("sntfrm", userName));

            using (NorveTor.SQL.Connection connection = database.CreateConnection())
            {
                try
                {
                    // Save the data
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        string recordNumber = string.Empty;

                        decimal returnValue = MiddleMan.AddNewParentRecord(transaction, "alerts", parent, out recordNumber);
                        successful = returnValue > 0.0M;

                        transaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex);
                    AlertLoggingHandler.AddEvent(EventTypes.SQLServerDataUpdateError, ex.Message, notice.Description);
                    return false;
                }
            }
            return successful;
        }


        /// <summary>
        /// Does the same insert as SendNoticeToMyDashboard, except that usrnme is
        /// notice.OtherUsersDashboard. sntfrm still records the alert's owner as the sender.
        /// </summary>
        private bool SendNoticeToOtherUsersDashboard(NorveTor.SQL.Database database, string userName, Notification notice)
        {
            bool successful = false;

            List<RecordDataInfo> parent = new List<RecordDataInfo>();

            parent.Add(new RecordDataInfo("usrnme", notice.OtherUsersDashboard));
            parent.Add(new RecordDataInfo("dscrpt", notice.Description));
            parent.Add(new RecordDataInfo("messge", notice.Details));
            parent.Add(new RecordDataInfo("altdte", MBDate.CurDte()));
            parent.Add(new RecordDataInfo("qryrec", notice.QueryRecordNumber.ToString()));
            parent.Add(new RecordDataInfo("status", "0"));
            parent.Add(new RecordDataInfo("grdfld", notice.DisplayFields));
            parent.Add(new RecordDataInfo("grddta", notice.DisplayGridData));
            parent.Add(new RecordDataInfo("sntfrm", userName));

            using (NorveTor.SQL.Connection connection = database.CreateConnection())
            {
                try
                {
                    // Save the data
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        string recordNumber = string.Empty;

                        decimal returnValue = MiddleMan.AddNewParentRecord(transaction, "alerts", parent, out recordNumber);
                        successful = returnValue > 0.0M;

                        transaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex);
                    AlertLoggingHandler.AddEvent(EventTypes.SQLServerDataUpdateError, ex.Message, notice.Description);
                    return false;
                }
            }
            return successful;
        }

        /// <summary>
        /// Looks up the owner's email method and sender address on the given connection, and
        /// refuses with a message if either is missing. It then sends to the notice's To and Cc
        /// lists. The body starts with a generated line naming the connection's database, followed
        /// by notice.EmailMessage.
        /// </summary>
        private bool SendNoticeToEmail(NorveTor.SQL.Connection connection, string userName, Notification notice, ref string failureMessage)
        {
            // Use S100's emailing routines to get the user's email method and email address
            EmailHandler.EmailMethod emailMethod = EmailHandler.GetUsersEmailMethod(connection, userName, EmailHandler.EmailSource.Alerts);
            string fromAddress = EmailHandler.GetUsersEmailAddress(connection, userName, emailMethod);

            // The method is checked before the address, so when both are missing the reported
            // reason is the undefined method.
            if (emailMethod == EmailHandler.EmailMethod.Undefined)
            {
                failureMessage = "Email method is undefined";
                return false;
            }
            else if (fromAddress.Length == 0)
            {
                failureMessage = "User's email address is missing";
                return false;
            }

            EmailHandler.EmailData email = new EmailHandler.EmailData();

            email.From = fromAddress;
            email.To.AddRange(notice.EmailToAddresses);
            email.CC.AddRange(notice.EmailCcAddresses);
            email.Subject = notice.EmailSubject;
            email.Body = "Sage 100 Contractor automatically generated this alert notification from " + connection.Database.Name + ".\r\n\r\n" + notice.EmailMessage;
            email.Priority = notice.EmailPriority;
            email.RequestReadReceipt = notice.RequestReadReceipt;


            return EmailHandler.SendEmail(connection, userName, emailMethod, email, ref failureMessage);
        }

        /// <summary>
        /// Runs the same checks as SendNoticeToEmail, but the mail goes only to the sender's own
        /// address. The subject gets a '&lt;&lt; TEST &gt;&gt;' prefix and a banner comes before
        /// the body, so testing an alert never mails its stored recipients.
        /// </summary>
        private bool SendTestToEmail(NorveTor.SQL.Connection connection, string userName, Notification notice, ref string failureMessage)
        {
            // Use S100's emailing routines to get the user's email method and email address
            EmailHandler.EmailMethod emailMethod = EmailHandler.GetUsersEmailMethod(connection, userName, EmailHandler.EmailSource.Alerts);
            string fromAddress = EmailHandler.GetUsersEmailAddress(connection, userName, emailMethod);

            if (emailMethod == EmailHandler.EmailMethod.Undefined)
            {
                failureMessage = "Email method is undefined";
                return false;
            }
            else if (fromAddress.Length == 0)
            {
                failureMessage = "User's email address is missing";
                return false;
            }

            EmailHandler.EmailData email = new EmailHandler.EmailData();

            email.From = fromAddress;
            email.To.Add(fromAddress);
            email.Subject = "<< TEST >>  " + notice.EmailSubject;
            email.Body = "<< THIS IS ONLY A TEST; THE RECORDS CONTAINED BELOW ARE SIMPLY EXAMPLES TO ILLUSTRATE HOW ACTUAL DATA WILL BE DISPLAYED BY THIS ALERT >>" + GlobalValues.CRLF2;
            email.Body += "Sage 100 Contractor automatically generated this alert notification from " + connection.Database.Name + ".\r\n\r\n";
            email.Body += notice.EmailMessage;
            email.Priority = notice.EmailPriority;
            email.RequestReadReceipt = notice.RequestReadReceipt;

            return EmailHandler.SendEmail(connection, userName, emailMethod, email, ref failureMessage);
        }

        /// <summary>
        /// Collects every table the alert uses and returns false at the first table whose menu the
        /// checked user cannot open, with menuString set for that menu. checkOtherUser selects
        /// OtherUsersDashboard instead of the owner as the user to check. Tables with no menu
        /// mapping are skipped, so an alert with none of them passes.
        /// </summary>
        public static bool CheckMenuLevelSecurityForAlertQuery(NorveTor.SQL.Database database, AlertQuery alertQuery, out string menuString, bool checkOtherUser)
        {
            bool returnValue = true;
            menuString = string.Empty;

            int i = 0;
            int j = 0;
            int k = 0;

            // Build array of tables for this alert and get info for each table
            // This will speed up processing time by not having to get the table info multiple times
            // Parcel table name out of each selected field
            string paramString = alertQuery.Fields + "," + alertQuery.SortFields + "," + alertQuery.SelectFields;
            // Entries from Fields, SortFields and SelectFields are split together. Empty entries
            // from empty lists do no harm, because only 13-character entries are used.
            string[] alertFields = paramString.Split(new char[] { ',' });

            string alertTables = alertQuery.PrimaryTable;

            foreach (string field in alertFields)
            {
                // A 13-character entry is read as table-dot-field, with its first six characters
                // naming the table; for example, 'abcdef.ghijkl' adds 'abcdef'. The Contains test
                // on the growing list keeps each table once.
                if (field.Length == 13 && !alertTables.Contains(field.Substring(0, 6)))
                {
                    alertTables = alertTables + "," + field.Substring(0, 6);
                }
            }

            string[] tables = alertTables.Split(new char[] { ',' });

            foreach (string table in tables)
            {
                // GetMenuNumbersFromTableName gives three menu numbers, and each is written with
                // two digits to form the menu key. For example, 3, 12 and 0 become '031200'.
                if (Security.GetMenuNumbersFromTableName(table, out i, out j, out k))
                {
                    string item1 = i.ToString();
                    if (item1.Length == 1)
                        item1 = "0" + i.ToString();

                    string item2 = j.ToString();
                    if (item2.Length == 1)
                        item2 = "0" + j.ToString();

                    string item3 = k.ToString();
                    if (item3.Length == 1)
                        item3 = "0" + k.ToString();

                    string menu = item1 + item2 + item3;

                    string checkingUser = string.Empty;
                    if (checkOtherUser)
                        checkingUser = alertQuery.OtherUsersDashboard;
                    else
                        checkingUser = alertQuery.User;

                    // A result of zero from Dbs_Vfy_Grp is a refusal. menuString then shows only
                    // the non-zero parts joined by '-', so 3, 12 and 0 read '3-12'. Each check
                    // gets a new connection from CreateConnection.
                    if (Security.Dbs_Vfy_Grp(menu, checkingUser, database.CreateConnection()) == 0)
                    {
                        returnValue = false;

                        if (i > 0)
                            menuString = i.ToString();

                        if (j > 0)
                            menuString = menuString + "-" + j.ToString();

                        if (k > 0)
                        {
                            menuString = menuString + "-" + k.ToString();
                        }

                        break;
                    }
                }
            }


            return returnValue;
        }

        /// <summary>
        /// A shortcut with no database or user, so isFirstAlertOfDayForUser is always false. Daily
        /// gives tomorrow, and a Weekly or Monthly day equal to today moves to the next week or
        /// month.
        /// </summary>
        public static DateTime CalculateNextRunDate(QueryFrequency frequency, int dayOfWeekDayOfMonth)
        {
            string empty = string.Empty;
            Database database = null;
            string userName = empty;
            QueryFrequency frequency2 = frequency;
            int dayOfWeekDayOfMonth2 = dayOfWeekDayOfMonth;
            bool isCreatingNewAlert = false;
            return CalculateNextRunDate(database, userName, frequency2, dayOfWeekDayOfMonth2, isCreatingNewAlert);
        }

        /// <summary>
        /// Returns the next date an alert with this schedule should run, counted from today. For a
        /// new alert whose user's alerts have not run yet today, today itself is allowed, so the
        /// new alert runs in today's batch.
        /// </summary>
        public static DateTime CalculateNextRunDate(Database database, string userName, QueryFrequency frequency, int dayOfWeekDayOfMonth, bool isCreatingNewAlert)
        {
            DateTime nextRunDate = DateTime.Today;

            bool isFirstAlertOfDayForUser = false;

            // HasAlertsAlreadyRunToday is consulted only for a new alert that has a database and
            // user. Every other call treats the user's run as already done.
            if (isCreatingNewAlert && database != null && userName.Length > 0)
                isFirstAlertOfDayForUser = !HasAlertsAlreadyRunToday(database.CreateConnection(), userName);


            if (frequency == QueryFrequency.Weekly)
            {
                // Moves to the matching weekday of this week. On a Wednesday (3) with Monday (1)
                // as the target, this lands two days back, which is before today, so seven days
                // are added to reach next Monday.
                nextRunDate = DateTime.Today.AddDays(dayOfWeekDayOfMonth - (int)DateTime.Today.DayOfWeek);

                if (nextRunDate.Date < DateTime.Today || (nextRunDate.Date == DateTime.Today && !isFirstAlertOfDayForUser))
                    nextRunDate = nextRunDate.AddDays(7.0);
            }
            else if (frequency == QueryFrequency.Monthly)
            {
                // The target day is first clamped to this month's length, so 31 in a 30-day month
                // becomes the 30th.
                int day = dayOfWeekDayOfMonth;
                int daysInMonth = DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month);

                if (day > daysInMonth)
                    day = daysInMonth;

                nextRunDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, day);

                if (nextRunDate.Date < DateTime.Today || (nextRunDate.Date == DateTime.Today && !isFirstAlertOfDayForUser))
                {
                    // Moving on a month brings back the requested day if AddMonths or the clamp
                    // had shortened it, clamped again. Target 31 on the 28th of a 28-day month
                    // gives today, then the 28th of the next month, then the 31st if that month
                    // has 31 days.
                    nextRunDate = nextRunDate.AddMonths(1);
                    day = dayOfWeekDayOfMonth;
                    if (day > nextRunDate.Day)
                    {
                        daysInMonth = DateTime.DaysInMonth(nextRunDate.Year, nextRunDate.Month);
                        if (day > daysInMonth)
                            day = daysInMonth;

                        nextRunDate = new DateTime(nextRunDate.Year, nextRunDate.Month, day);
                    }
                }
            }
            else
            {
                // Daily runs tomorrow, unless this is a new alert and the user's alerts have not
                // run yet today.
                if(!isFirstAlertOfDayForUser)
                    nextRunDate = nextRunDate.AddDays(1.0);
            }

            return nextRunDate;
        }

        /// <summary>
        /// Compares the current time with the user's scheduled run time in altscd to tell whether
        /// today's run has already passed. When the machine check at the top is true, it returns
        /// true at once, so a new alert waits for its next scheduled day.
        /// </summary>
        private static bool HasAlertsAlreadyRunToday(NorveTor.SQL.Connection connetion, string userName)
        {
            if (Machine.IsSageCloud())
                return true;

            bool hasAlertsAlreadyRunToday = false;

            int currentHour = DateTime.Now.TimeOfDay.Hours;
            int currentMinute = DateTime.Now.TimeOfDay.Minutes;

            // Str_Pad_Wrd pads the user name to 128 characters before it is used as the usrnme
            // key.
            string time = MiddleMan.GetField(connetion, "altscd", "runtim", MBString.Str_Pad_Wrd(userName,128), "usrnme");
            bool isPM = time.ToUpper().EndsWith("PM");

            // The hour comes from Str_Nxt_Stx with ':' and the minute from Str_Nxt_Stx with a
            // space. The result is then made 24-hour: '2:30 PM' becomes 14:30, '12:15 AM' becomes
            // 0:15, and '12:05 PM' stays 12:05.
            int hour = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref time, ":"));
            int minute = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref time, " "));
            if (isPM)
            {
                if(hour <12)
                    hour = hour + 12;
            }
            else
            {
                if (hour == 12)
                    hour = 0;
            }

            // Only a time strictly after the scheduled minute counts. At exactly 14:30 for a 14:30
            // schedule, the run is taken as not yet done.
            if (currentHour > hour || ( currentHour == hour && currentMinute > minute))
                hasAlertsAlreadyRunToday = true;

            return hasAlertsAlreadyRunToday;

        }

    }

    #endregion
}
