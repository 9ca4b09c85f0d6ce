/*
 * Runs stored alert queries against a data path and delivers the matching records to a dashboard,
 * by email, or both. ProcessAlerts handles each AlertQuery in turn. Outside test mode it first
 * decides from NextRun, Status and SnoozeUntil whether the alert is due, and writes the advanced
 * next-run date and any snooze release back to the altqry record. It then checks menu security,
 * turns the stored select criteria into a where clause, validates and runs the query, and builds a
 * Notification that the private Send methods store or mail. CalculateNextRunDate and
 * HasAlertsAlreadyRunToday supply the scheduling, and test runs report through the public test
 * fields instead of the event log.
 */
using System;
using System.Text;
using System.Net.Mail;
using System.Collections.Generic;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// An instance holds only the results of the last test run; the scheduling and security helpers
    /// are static and keep no state.
    /// </summary>
    public class AlertManager
    {
		#region public interface and structures

        /// <summary>
        /// One alert definition as read from an altqry record; ProcessAlerts only reads these
        /// fields and changes the stored record, never the struct.
        /// </summary>
        public struct AlertQuery
        {
            /// <summary>
            /// Passed as the "recnum" key whenever ProcessAlerts updates the stored record, and
            /// copied into each notification.
            /// </summary>
            public decimal RecordNumber;
            
            public string QueryName;
            
            /// <summary>
            /// Passed to every data call made for this alert; CheckMenuLevelSecurityForAlertQuery
            /// also makes it the current data path.
            /// </summary>
            public string DataPath;
            
            /// <summary>
            /// The user whose menu rights are checked and whose email settings send the mail; also
            /// recorded as the sender of dashboard entries.
            /// </summary>
            public string User;
            
            /// <summary>
            /// Normal runs skip Undefined and Disabled alerts, though a due alert still has its
            /// next run advanced first.
            /// </summary>
            public QueryStatus Status;
            
            public QueryFrequency Frequency;
            
            /// <summary>
            /// For Weekly, a DayOfWeek number with Sunday as 0; for Monthly, a day of the month,
            /// lowered to the month's last day when the month is shorter.
            /// </summary>
            public int DayOfWeekDayOfMonth;
            
            /// <summary>
            /// Seeds the table list in CheckMenuLevelSecurityForAlertQuery.
            /// </summary>
            public string PrimaryTable;
            
            /// <summary>
            /// Comma-separated list used as the From clause; its comma count also sizes the table
            /// arrays passed to the query call.
            /// </summary>
            public string Tables;
            
            /// <summary>
            /// Comma-separated fields shown in the notification; sort fields missing from it are
            /// put in front before the query runs.
            /// </summary>
            public string Fields;
            
            /// <summary>
            /// Comma-separated; becomes the Order By clause when not empty.
            /// </summary>
            public string SortFields;
            
            /// <summary>
            /// Comma-separated fields; each one consumes six tokens from SelectValues.
            /// </summary>
            public string SelectFields;
            
            /// <summary>
            /// Tokens separated by '¥', six per select field, in this order: connector, opening
            /// parentheses, operator, first value, second value, closing parentheses.
            /// </summary>
            public string SelectValues;
            
            public string EmailSubject;
            
            public string EmailMessage;			
            
            /// <summary>
            /// Chooses dashboard, email or both; see the switches near the end of ProcessAlerts.
            /// </summary>
            public AlertOutput Output;
            
            /// <summary>
            /// User name that also receives a dashboard entry when it is not empty and a dashboard
            /// output is chosen; the checkOtherUser security check uses it too.
            /// </summary>
            public string OtherUsersDashboard;
            
            public MailPriority EmailPriority;
            
            public bool RequestReadReceipt;
            
            /// <summary>
            /// Recipients in normal runs; test emails ignore both lists and go to the user's own
            /// address.
            /// </summary>
            public List<string> EmailToAddresses;
           
            public List<string> EmailCcAddresses;
            
            public string LastRun;
            
            /// <summary>
            /// Date text read through MBDate; when it is not a valid date ProcessAlerts treats the
            /// alert as due today.
            /// </summary>
            public string NextRun;
            
            /// <summary>
            /// When this is not a valid date, a snoozed alert is treated as if its snooze ends
            /// today.
            /// </summary>
            public string SnoozeUntil;
        }

        /// <summary>
        /// What a run produces for one alert: built once per alert that found records, then handed
        /// to the dashboard and email senders.
        /// </summary>
        public struct Notification
        {
            public string Description;

            /// <summary>
            /// Readable lines of "description:  value", one block per record, with a blank line
            /// between records.
            /// </summary>
            public string Details;

            /// <summary>
            /// The alert's own Fields list, without any sort fields put in front.
            /// </summary>
            public string DisplayFields;

            /// <summary>
            /// Raw values, each followed by GlobalValues.CHR165, with GlobalValues.CHR167 closing
            /// each record.
            /// </summary>
            public string DisplayGridData;

            public string EmailSubject;

            /// <summary>
            /// Either the alert's message, a blank line and Details, or Details alone when the
            /// alert has no message.
            /// </summary>
            public string EmailMessage;

            public List<string> EmailToAddresses;

            public List<string> EmailCcAddresses;

            public MailPriority EmailPriority;

            public bool RequestReadReceipt;

            public decimal QueryRecordNumber;

            /// <summary>
            /// Recipient of the second dashboard entry; when empty, only the user's own dashboard
            /// can be written.
            /// </summary>
            public string OtherUsersDashboard;
        }

        /// <summary>
        /// These are not bit flags. For example, 5 names other-plus-my dashboard rather than 4
        /// combined with Email, so every use tests the values with explicit case lists and not with
        /// masks.
        /// </summary>
        public enum AlertOutput : int
        {
            None = 0,
            Email = 1,
            MyDashboard = 2,
            EmailAndMyDashboard = 3,
            OtherDashboard = 4,
            OtherDashboardAndMyDashboard = 5,
            OtherDashboardAndEmail = 6,
            OtherDashboardAndEmailAndMyDashboard = 7
        }

        /// <summary>
        /// Only Active and Snoozed alerts can run, and Snoozed ones only once SnoozeUntil has
        /// passed.
        /// </summary>
        public enum QueryStatus : int
        {
            Undefined = 0,
            Active = 1,
            Snoozed = 2,
            Disabled = 3
        }

        /// <summary>
        /// Decides how DayOfWeekDayOfMonth is read and how CalculateNextRunDate steps forward.
        /// </summary>
        public enum QueryFrequency : int
        {
            Daily = 0,
            Weekly = 1,
            Monthly = 2
        }		

		#endregion

		#region public variables

        /// <summary>
        /// Set only during a test run, to the notification that would have been delivered, so the
        /// caller can display it.
        /// </summary>
        public Notification testNotification;
        
        /// <summary>
        /// Set only when a test run reaches the email step; otherwise it keeps its last value.
        /// </summary>
        public bool isTestEmailSuccessfull;
        
        /// <summary>
        /// Holds the failure text from a failed test email; a later success does not clear it.
        /// </summary>
        public string testReturnMessage = string.Empty;
		
		#endregion
        
        /// <summary>
        /// Returns an alert with empty strings, new lists and Undefined status, so ProcessAlerts
        /// can call Length and Replace on every text field without null checks; normal runs skip an
        /// alert left Undefined.
        /// </summary>
        public static AlertQuery InitializeAlert()
        {
            AlertQuery alertToCreate = new AlertQuery();
            alertToCreate.RecordNumber = 0;
            alertToCreate.QueryName = string.Empty;
            alertToCreate.DataPath = string.Empty;
            alertToCreate.User = string.Empty;
            alertToCreate.Status = QueryStatus.Undefined;
            alertToCreate.Frequency = QueryFrequency.Daily;
            alertToCreate.DayOfWeekDayOfMonth = 0;
            alertToCreate.PrimaryTable = string.Empty;
            alertToCreate.Tables = string.Empty;
            alertToCreate.Fields = string.Empty;
            alertToCreate.SortFields = string.Empty;
            alertToCreate.SelectFields = string.Empty;
            alertToCreate.SelectValues = string.Empty;
            alertToCreate.EmailSubject = string.Empty;
            alertToCreate.EmailMessage = string.Empty;
            alertToCreate.Output = AlertOutput.None;
            alertToCreate.OtherUsersDashboard = string.Empty;
            alertToCreate.EmailPriority = System.Net.Mail.MailPriority.Normal;
            alertToCreate.RequestReadReceipt = false;
            alertToCreate.EmailToAddresses = new List<string>();
            alertToCreate.EmailCcAddresses = new List<string>();
            alertToCreate.LastRun = string.Empty;
            alertToCreate.NextRun = string.Empty;
            alertToCreate.SnoozeUntil = string.Empty;
            return alertToCreate;
        }
        
        /// <summary>
        /// Returns a short display label. Every output that has a dashboard part but no email maps
        /// to "Dashboard", including OtherDashboard; None and any unlisted value give "Undefined".
        /// </summary>
        public static string GetAlertOutputName(AlertOutput output)
        {
            switch (output)
            {
                case AlertOutput.Email:
                    return "Email";
                    
                case AlertOutput.MyDashboard:
                case AlertOutput.OtherDashboard:
                case AlertOutput.OtherDashboardAndMyDashboard:
                    return "Dashboard";

                case AlertOutput.EmailAndMyDashboard:
                case AlertOutput.OtherDashboardAndEmail:
                case AlertOutput.OtherDashboardAndEmailAndMyDashboard:
                    return "Dashboard & Email";
                    
                default:
                    return "Undefined";
            }
        }
        
        /// <summary>
        /// Normal scheduled run: test mode off, with the failure message and the result thrown
        /// away, since only test runs report failure through them.
        /// </summary>
        public void ProcessAlerts(List<AlertQuery> alertQueries)
        {
            bool isTest = false;
            string failureMessage = string.Empty;
            ProcessAlerts(alertQueries, isTest, out failureMessage);
        }
        
        /// <summary>
        /// Returns false only in test mode, at the first incomplete, invalid or security-blocked
        /// query, with the reason in failureMessage. Normal runs log every outcome through
        /// AlertLoggingHandler, move on to the next alert and return true. Test mode skips the due
        /// and status checks, the where clause and all record updates, and keeps at most three
        /// records.
        /// </summary>
        public bool ProcessAlerts(List<AlertQuery> alertQueries, bool isTest, out string failureMessage)
        {
            failureMessage = string.Empty;
            // Reused for every field lookup: Dbs_Get_Prp fills it with the type, length and
            // descriptions of the last field looked up, and the where-clause and description steps
            // read it right after each call.
            DataFunctions.FldPrp alertQuery = default(DataFunctions.FldPrp);

            if (isTest == false)
            {
                if (alertQueries.Count == 1)
                {
                    AlertLoggingHandler.AddEvent(EventTypes.ProcessStarted, "There is one alert query to process");
                }
                else
                {
                    AlertLoggingHandler.AddEvent(EventTypes.ProcessStarted, "There are " + alertQueries.Count.ToString() + " alert queries to process");
                }
            }

            foreach (AlertQuery alertQueryToProcess in alertQueries)
            {
                if (isTest == false)
                {
                    // Becomes true only when the stored next-run date is today or earlier. Both
                    // date variables start at today, so an unreadable NextRun makes the alert due
                    // and an unreadable SnoozeUntil counts as already over.
                    bool shouldRunAlert = false;

                    DateTime nextRun = DateTime.Today;
                    int nextRunDay = 0;
                    int nextRunMonth = 0;
                    int nextRunYear = 0;
                    DateTime snoozeUntil = DateTime.Today;
                    int snoozeDay = 0;
                    int snoozeMonth = 0;
                    int snoozeYear = 0;

                    if (MBDate.MbIsDate(alertQueryToProcess.NextRun) == true)
                    {
                        nextRunYear = MBDate.GetYearValue(alertQueryToProcess.NextRun);
                        nextRunMonth = MBDate.GetMonthValue(alertQueryToProcess.NextRun);

                        // Monthly alerts take the day from DayOfWeekDayOfMonth, clamped to the
                        // month's length, rather than from the stored text; a setting of 31 with a
                        // stored next run in a 30-day month gives day 30.
                        if (alertQueryToProcess.Frequency == QueryFrequency.Monthly)
                        {
                            int daysInMonth = System.DateTime.DaysInMonth(nextRunYear, nextRunMonth);
                            if (alertQueryToProcess.DayOfWeekDayOfMonth > daysInMonth)
                            {
                                nextRunDay = daysInMonth;
                            }
                            else
                            {
                                nextRunDay = alertQueryToProcess.DayOfWeekDayOfMonth;
                            }
                        }
                        else
                        {
                            nextRunDay = MBDate.GetDayValue(alertQueryToProcess.NextRun);
                        }

                        nextRun = new DateTime(nextRunYear, nextRunMonth, nextRunDay);
                    }

                    if (MBDate.MbIsDate(alertQueryToProcess.SnoozeUntil) == true)
                    {
                        snoozeMonth = MBDate.GetMonthValue(alertQueryToProcess.SnoozeUntil);
                        snoozeDay = MBDate.GetDayValue(alertQueryToProcess.SnoozeUntil);
                        snoozeYear = MBDate.GetYearValue(alertQueryToProcess.SnoozeUntil);
                        snoozeUntil = new DateTime(snoozeYear, snoozeMonth, snoozeDay);
                    }

                    // The next-run date is advanced and saved before status is checked, so a due
                    // Disabled or Snoozed alert still moves its schedule forward without running.
                    if (nextRun.Date <= DateTime.Today.Date)
                    {
                        shouldRunAlert = true;

                        // Calls the overload that takes no data path, so the new date is always
                        // after today: tomorrow for daily, the next matching weekday for weekly,
                        // and the chosen day in a later month for monthly.
                        nextRun = CalculateNextRunDate(alertQueryToProcess.Frequency, alertQueryToProcess.DayOfWeekDayOfMonth);

                        // Only slot 21 carries a value. As in the other updates in this class, the
                        // flag array holds 0 at slot 0 and at each slot given a value, and 1
                        // everywhere else.
                        string[] altqryValues = new string[22];
                        altqryValues[21] = MBDate.FormatDate(nextRun);

                        int[] changedValues = new int[22];
                        for (int i = 1; i < changedValues.Length; ++i)
                        {
                            if (i < 21)
                            {
                                changedValues[i] = 1;
                            }
                        }

                        // The record is located by the alert's record number in the "recnum" field
                        // of the altqry table at the alert's data path.
                        CBFunctions.Dbs_Upd_Rcd(alertQueryToProcess.DataPath, "altqry", altqryValues, changedValues, alertQueryToProcess.RecordNumber.ToString(), "recnum");
                    }

                    // Checked after the schedule update, so a disabled alert is logged as disabled
                    // on every run, due or not.
                    if ((alertQueryToProcess.Status == QueryStatus.Disabled) || (alertQueryToProcess.Status == QueryStatus.Undefined))
                    {
                        AlertLoggingHandler.AddEvent(EventTypes.AlertDisabled, string.Empty, alertQueryToProcess.QueryName);
                        continue;
                    }

                    if (alertQueryToProcess.Status == QueryStatus.Snoozed)
                    {
                        // When the snooze has ended, slot 4 is set to Active and slot 22 to an
                        // empty string, with 0 flags at those two slots, so the alert is no longer
                        // snoozed from now on.
                        if (snoozeUntil.Date <= DateTime.Today.Date)
                        {
                            string[] altqryValues = new string[23];
                            altqryValues[4] = ((int)QueryStatus.Active).ToString();
                            altqryValues[22] = string.Empty;

                            int[] changedValues = new int[23];
                            for (int i = 1; i < changedValues.Length; ++i)
                            {
                                switch (i)
                                {
                                    case 4:
                                        break;
                                    case 22:
                                        break;
                                    default:
                                        changedValues[i] = 1;
                                        break;
                                }
                            }
                            CBFunctions.Dbs_Upd_Rcd(alertQueryToProcess.DataPath, "altqry", altqryValues, changedValues, alertQueryToProcess.RecordNumber.ToString(), "recnum");
                            if (shouldRunAlert == false)	//Snoozing has just been turned off so we should not run it now
                            {
                                AlertLoggingHandler.AddEvent(EventTypes.AlertNotDue, alertQueryToProcess.NextRun, alertQueryToProcess.QueryName);
                                continue;
                            }
                        }
                        else
                        {
                            // Still snoozed: the alert is logged with its snooze-until text and
                            // skipped.
                            AlertLoggingHandler.AddEvent(EventTypes.AlertSnoozed, alertQueryToProcess.SnoozeUntil, alertQueryToProcess.QueryName);
                            continue;
                        }
                    }
                    
                    if (shouldRunAlert == false)
                    {
                        AlertLoggingHandler.AddEvent(EventTypes.AlertNotDue, alertQueryToProcess.NextRun, alertQueryToProcess.QueryName);
                        continue;
                    }
                }

                string menuString = string.Empty;
                
                // Security is checked for the alert's own user on every run, test or not, before
                // any query text is built.
                if (CheckMenuLevelSecurityForAlertQuery(alertQueryToProcess, out menuString, false) == false)
                {
                    AlertLoggingHandler.AddEvent(EventTypes.SecurityViolation, "This query requires access to menu " + menuString + " but you do not have access to that menu.", alertQueryToProcess.QueryName);
                    continue;
                }

                string tables = alertQueryToProcess.Tables;
                string fields = alertQueryToProcess.Fields;
                string sortFields = alertQueryToProcess.SortFields;
                string selectFields = alertQueryToProcess.SelectFields;

                string selectValues = alertQueryToProcess.SelectValues;
                // Turns the stored '¥' separators into tabs so Str_Nxt_Str can take the select
                // tokens one at a time, split on tab.
                selectValues = selectValues.Replace('¥'.ToString(), "\t");

                string tempSortFields = sortFields;

                // Sort fields missing from the field list are put in front so the Order By columns
                // are selected. The test searches the whole list as a substring; for sort "a,b"
                // and fields "b,c" the result is "a,b,c".
                StringBuilder sfBuilder = new StringBuilder();
                while (tempSortFields.Length > 0)
                {
                    string field = MBString.Str_Nxt_Str(1, ref tempSortFields, ",");

                    if (fields.Contains(field) == false)
                    {
                        sfBuilder.Append(field + ",");
                    }
                }
                fields = sfBuilder.ToString() + fields;

                // State for the criteria loop. currentPosition counts select fields from 1, and
                // countBetweenOperators is -1 right after a Between criterion that was dropped for
                // lack of a second value.
                int currentPosition = 0;
                string currentSelectField = string.Empty;
                string currentSelectOperator = string.Empty;
                string currentSelectValue = string.Empty;
                string currentSelectSecondValue = string.Empty;
                string currentSelectWhereOperator = string.Empty;
                string currentSelectParentheses = string.Empty;
                string currentSelectCloseParentheses = string.Empty;
                int countBetweenOperators = 0;

                StringBuilder strSQLString = new StringBuilder();
                strSQLString.Append(string.Empty);

                // Only normal runs build a where clause; a test run queries the tables without a
                // filter, so the sample shows whichever records come first.
                if (isTest == false)
                {
                    while (selectFields.Length > 0)
                    {
                        ++currentPosition;
                        
                        // Each select field takes exactly six tab tokens from selectValues, in a
                        // fixed order, so the two lists must stay in step.
                        currentSelectField = MBString.Str_Nxt_Str(1, ref selectFields, ",");

                        currentSelectWhereOperator = MBString.Str_Nxt_Str(1, ref selectValues, "\t");
                        currentSelectParentheses = MBString.Str_Nxt_Str(1, ref selectValues, "\t");
                        currentSelectOperator = MBString.Str_Nxt_Str(1, ref selectValues, "\t");
                        currentSelectValue = MBString.Str_Nxt_Str(1, ref selectValues, "\t");
                        currentSelectSecondValue = MBString.Str_Nxt_Str(1, ref selectValues, "\t");
                        currentSelectCloseParentheses = MBString.Str_Nxt_Str(1, ref selectValues, "\t");

                        // Turns word operators into SQL symbols. The "or =" forms are replaced
                        // before plain "Greater" and "Less", since otherwise "Greater or =" would
                        // become "> or =". The replacements are case-sensitive, so the "Equal"
                        // step leaves "Not equal" alone.
                        currentSelectOperator = currentSelectOperator.Replace("Equal", "=");
                        currentSelectOperator = currentSelectOperator.Replace("Greater or =", ">=");
                        currentSelectOperator = currentSelectOperator.Replace("Less or =", "<=");
                        currentSelectOperator = currentSelectOperator.Replace("Greater", ">");
                        currentSelectOperator = currentSelectOperator.Replace("Less", "<");
                        currentSelectOperator = currentSelectOperator.Replace("Not equal", "<>");

                        // "<> Zero" and "= Zero" become plain comparisons with the value forced to
                        // "0", so they work even when no value was entered.
                        if ((currentSelectOperator.IndexOf("<> Zero") >= 0) || (currentSelectOperator.IndexOf("= Zero") >= 0))
                        {
                            currentSelectOperator = currentSelectOperator.Replace("<> Zero", "<>");
                            currentSelectOperator = currentSelectOperator.Replace("= Zero", "=");
                            currentSelectValue = "0";
                        }

                        // A criterion with a blank value adds nothing. A Between with a blank
                        // second value is also dropped, and setting countBetweenOperators to -1
                        // then suppresses the connector of the next criterion that is used, after
                        // which it resets to 0.
                        if (currentSelectValue.Trim() != "")
                        {
                            if ((currentSelectOperator == "Between") && (currentSelectSecondValue.Trim() == ""))
                            {
                                countBetweenOperators = -1;
                            }
                            else
                            {
                                DataFunctions.Dbs_Get_Prp(ref currentSelectField, ref alertQuery);

                                // A connector such as And or Or is written only between criteria:
                                // never for the first select field, and never while the clause is
                                // still empty.
                                if ((currentSelectWhereOperator != "") && (currentPosition > 1) && (countBetweenOperators == 0))
                                {
                                    if (strSQLString.ToString() != "")
                                    {
                                        strSQLString.Append(" " + currentSelectWhereOperator + " ");
                                    }
                                }

                                countBetweenOperators = 0;


                                // The field type from Dbs_Get_Prp picks the literal format. The
                                // letters listed with the text types are quoted and compared in
                                // upper case; Y, D and all other types have their own forms.
                                switch (alertQuery.FldTyp)
                                {
                                    case "C":	//Alpha Field
                                    case "P":	//Part Field
                                    case "T":	//Tax Field
                                    case "R":	//Rate Field
                                    case "F":	//Memo Field
                                    case "G":	//GLN Field
                                    case "S":	//SSN Field
                                    case "Z":	//Zip Code Field
                                    case "I":	//ID# Field
                                    case "A":
                                        // Text values are first padded to the field length. A
                                        // value ending in '*' is cut at its first '*' to leave
                                        // only the prefix; otherwise Str_Pad_Wrd fits it to the
                                        // field length.
                                        if (currentSelectValue.Length < alertQuery.FldLen)
                                        {
                                            currentSelectValue = currentSelectValue + new string(' ', (alertQuery.FldLen - currentSelectValue.Length));
                                        }

                                        if (currentSelectValue.Trim().EndsWith("*") == true)
                                        {
                                            currentSelectValue = currentSelectValue.Substring(0, currentSelectValue.IndexOf('*'));
                                        }
                                        else
                                        {
                                            currentSelectValue = MBString.Str_Pad_Wrd(currentSelectValue, alertQuery.FldLen, false);
                                        }

                                        // Contains uses the $ operator against the trimmed value
                                        // with double quotes removed. Other operators compare the
                                        // upper-cased field with the upper-cased value, and the
                                        // quoted literal ends in one space.
                                        if (currentSelectOperator == "Contains")
                                        {
                                            strSQLString.Append(currentSelectParentheses + currentSelectField + " $ '" + currentSelectValue.Replace("\"", "").Trim() + "'" + currentSelectCloseParentheses);
                                        }
                                        else
                                        {
                                            strSQLString.Append(currentSelectParentheses + "UCase$(" + currentSelectField + ") " + currentSelectOperator + " '" + currentSelectValue.ToUpper() + " '" + currentSelectCloseParentheses);
                                        }
                                        break;
                                    case "Y":	//Yes/No Field

                                        // Yes/No values are compared on their first character
                                        // only, upper-cased.
                                        strSQLString.Append(currentSelectParentheses + currentSelectField + " " + currentSelectOperator + " '" + currentSelectValue.Substring(0, Math.Min(currentSelectValue.Length, 1)).ToUpper() + " '" + currentSelectCloseParentheses);
                                        break;
                                    case "D":	//Date Field
                                        int daysIncrementor = 0;
                                        string date1 = string.Empty;
                                        string date2 = string.Empty;

                                        // "During" becomes Between over a whole week or month.
                                        // Weeks run Sunday to Saturday: on a Wednesday, this week
                                        // starts three days back and ends three days ahead, and
                                        // NEXT or LAST WEEK shifts both ends by seven days. For
                                        // months, AddMonths(±1) picks the month and the range runs
                                        // from its first day to its last.
                                        if (currentSelectOperator.ToUpper().Contains("DURING"))
                                        {
                                            currentSelectOperator = "Between";

                                            if (currentSelectValue.ToUpper().Contains("WEEK"))
                                            {
                                                DateTime startOfThisWeek = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
                                                DateTime endOfThisWeek = startOfThisWeek.AddDays(6);

                                                if (currentSelectValue.Trim().ToUpper() == "NEXT WEEK")
                                                {
                                                    daysIncrementor = 1;
                                                }
                                                else if (currentSelectValue.Trim().ToUpper() == "LAST WEEK")
                                                {
                                                    daysIncrementor = -1;
                                                }
                                                date1 = MBDate.FormatDate(startOfThisWeek.AddDays(daysIncrementor * 7));
                                                date2 = MBDate.FormatDate(endOfThisWeek.AddDays(daysIncrementor * 7));
                                            }
                                            else if (currentSelectValue.ToUpper().Contains("MONTH"))
                                            {
                                                if (currentSelectValue.Trim().ToUpper() == "NEXT MONTH")
                                                {
                                                    daysIncrementor = 1;
                                                }
                                                else if (currentSelectValue.Trim().ToUpper() == "LAST MONTH")
                                                {
                                                    daysIncrementor = -1;
                                                }
                                                
                                                DateTime startOfThisMonth = DateTime.Today.AddMonths(daysIncrementor);
                                                DateTime firstDateOfMonth = new DateTime(startOfThisMonth.Year, startOfThisMonth.Month, 1);
                                                DateTime lastDateOfMonth = new DateTime(startOfThisMonth.Year, startOfThisMonth.Month, System.DateTime.DaysInMonth(startOfThisMonth.Year, startOfThisMonth.Month));

                                                date1 = MBDate.FormatDate(firstDateOfMonth);
                                                date2 = MBDate.FormatDate(lastDateOfMonth);
                                            }
                                            strSQLString.Append(currentSelectParentheses + currentSelectField + " " + currentSelectOperator + " #" + date1 + "# AND #" + date2 + "#" + currentSelectCloseParentheses);
                                            break;
                                        }
                                        else if (currentSelectValue.ToUpper().StartsWith("DAYS IN FUTURE"))
                                        {
                                            // Relative dates: the number after the 14 characters
                                            // of "DAYS IN FUTURE", or after the 12 of "DAYS IN
                                            // PAST", sets the offset, so "Days in future 5"
                                            // compares against today plus five days.
                                            daysIncrementor = (int)MBString.Str_Num_Val(currentSelectValue.Substring(14));
                                        }
                                        else if (currentSelectValue.ToUpper().StartsWith("DAYS IN PAST"))
                                        {
                                            daysIncrementor = -(int)MBString.Str_Num_Val(currentSelectValue.Substring(12));
                                        }
                                        // With no relative prefix, daysIncrementor stays 0 and the
                                        // comparison is against today's date.
                                        date1 = MBDate.FormatDate(System.DateTime.Today.AddDays(daysIncrementor));
                                        strSQLString.Append(currentSelectParentheses + currentSelectField + " " + currentSelectOperator + " #" + date1 + "#" + currentSelectCloseParentheses);
                                        
                                        break;
                                    default:	//Straight Numeric Field	
                                        // Numeric fields: a blank second value means a single
                                        // comparison; otherwise the criterion is a range.
                                        if (currentSelectSecondValue == "")	//Not Between Numeric
                                        {
                                            // In List with commas becomes a parenthesised Or chain
                                            // after CleanInListText, so values "1,2" give "(f = 1
                                            // Or f = 2)". A single value is converted with
                                            // Str_Num_Val and compared with "=".
                                            if (currentSelectOperator.ToUpper() == "IN LIST")
                                            {
                                                if (currentSelectValue.IndexOf(',') >= 0)
                                                {
                                                    currentSelectValue = MBString.CleanInListText(currentSelectValue, "In List");

                                                    string beforeString = "";

                                                    strSQLString.Append(currentSelectParentheses + "(");

                                                    while (currentSelectValue.Length > 0)
                                                    {
                                                        strSQLString.Append(beforeString + currentSelectField + " = " + MBString.Str_Nxt_Str(1, ref currentSelectValue, ","));
                                                        beforeString = " Or ";
                                                    }

                                                    strSQLString.Append(")" + currentSelectCloseParentheses);
                                                }
                                                else
                                                {
                                                    strSQLString.Append(currentSelectParentheses + currentSelectField + " = " + MBString.Str_Num_Val(currentSelectValue).ToString().Trim() + currentSelectCloseParentheses);
                                                }
                                                break;
                                            }
                                            else if (DataFunctions.IsPeriodTableDotField(currentSelectField) == true)
                                            {
                                                // Period table fields get their criteria from
                                                // ReportUtilities, with "= 0" using its own
                                                // period-zero form. These two forms are appended
                                                // without the stored parentheses, unlike the range
                                                // form below.
                                                if ((currentSelectValue == "0") && (currentSelectOperator == "="))
                                                {
                                                    strSQLString.Append(ReportUtilities.GetPeriodZeroCriteria(currentSelectField));
                                                }
                                                else
                                                {
                                                    strSQLString.Append(ReportUtilities.GetPeriodYearCriteria(currentSelectField, currentSelectOperator, currentSelectValue));
                                                }
                                                break;
                                            }

                                            strSQLString.Append(currentSelectParentheses + currentSelectField + " " + currentSelectOperator + " " + currentSelectValue + currentSelectCloseParentheses);
                                        }
                                        else	//Between Numeric
                                        {
                                            if (DataFunctions.IsPeriodTableDotField(currentSelectField) == true)
                                            {
                                                strSQLString.Append(currentSelectParentheses + ReportUtilities.GetPeriodYearBetweenCriteria(currentSelectField, currentSelectValue, currentSelectSecondValue) + currentSelectCloseParentheses);
                                            }
                                            else
                                            {
                                                // The operator text is used as entered, followed by
                                                // both values joined with AND.
                                                strSQLString.Append(currentSelectParentheses + currentSelectField + " " + currentSelectOperator + " " + currentSelectValue + " AND " + currentSelectSecondValue + currentSelectCloseParentheses);
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }

                // The three outcomes exclude each other. An empty field list or a failed
                // validation is logged, or returned in test mode, and only the last branch runs
                // the query and later writes slot 20. The next-run update above has already
                // happened in every case.
                if (fields.Length == 0)
                {
                    if (isTest == true)
                    {
                        failureMessage = "The alert's query is incomplete. Return to 'Alert Wizard Step 3 of 5: Layout the Alert's Notification' and select fields to include in the alert's notification.";
                        return false;
                    }

                    // Normal runs log the problem and go on to the next alert without writing slot
                    // 20.
                    AlertLoggingHandler.AddEvent(EventTypes.CustomErrorMsg,
                                                       "The alert's query is incomplete. Edit the alert in BuildTrack Office and select fields to include in the alert's notification on the 'Alert Wizard Step 3 of 5: Layout the Alert's Notification' page.",
                                                       alertQueryToProcess.QueryName);
                }
                else if ((ReportUtilities.IsValidFieldList(fields, tables) == false) || (ReportUtilities.IsValidWhereClause(strSQLString.ToString(), tables) == false))
                {
                    if (isTest == true)
                    {
                        failureMessage = "There is an undetermined problem with the alert's query.";
                        return false;
                    }

                    AlertLoggingHandler.AddEvent(EventTypes.CustomErrorMsg,
                                                       "The alert's query is invalid. Edit the alert in BuildTrack Office, click Next on all the windows",
                                                       alertQueryToProcess.QueryName);
                }
                else
                {
                    // Descriptions come from the alert's own Fields, not from the field list with
                    // sort columns put in front, and are looked up in the same order.
                    string fieldString = alertQueryToProcess.Fields;
                    string[] fieldComponents = fieldString.Split(',');

                    string[] fieldDescriptions = new string[fieldComponents.Length];
                    for (int i = 0; i < fieldComponents.Length; ++i)
                    {
                        DataFunctions.Dbs_Get_Prp(ref fieldComponents[i], ref alertQuery);
                        fieldDescriptions[i] = ReportUtilities.GetUserDefOrLocalizedDataIfExists(alertQuery.FldDsc, alertQuery.UsrDsc, alertQuery.CanDsc);
                    }

                    // Built as Select and From, then Where when criteria exist and Order By when
                    // sort fields exist.
                    string sqlStatement = "Select " + fields + " From " + tables;

                    if (strSQLString.ToString() != "")
                    {
                        sqlStatement = sqlStatement + " Where " + strSQLString.ToString();
                    }

                    if (sortFields.Length > 0)	//The user chose sort fields
                    {
                        sqlStatement = sqlStatement + " Order By " + sortFields;
                    }
                    

                    // The security check covers the selected fields, including any sort fields put
                    // in front, plus the select fields.
                    string securityString = fields + "," + alertQueryToProcess.SelectFields;
                    try
                    {
                        StandardReports.Rpt_Chk_Scr(ref securityString, true);
                    }
                    catch (CustomErrorException cee)
                    {
                        // Keeps only the text after "was thrown." (11 characters), so "X was
                        // thrown. No access" becomes " No access".
                        string errorString = cee.Message;
                        int position = errorString.IndexOf("was thrown.");
                        if (position >= 0)
                        {
                            errorString = errorString.Substring(position + 11);
                        }

                        if (isTest == true)
                        {
                            failureMessage = errorString;
                            return false;
                        }

                        AlertLoggingHandler.AddEvent(EventTypes.SecurityViolation, errorString, alertQueryToProcess.QueryName);
                        continue;
                    }

                    StringBuilder recordExpansion = new StringBuilder();
                    StringBuilder recordExpansionRaw = new StringBuilder();
                    int foundRecordCount = 0;
                    int pendingRecordCount = 0;
                    int errorMessageCount = 0;

                    // Field and table counts are commas plus one, so "a,b,c" gives 3. Each array
                    // gets one extra slot because the loop reads sFieldsStrings from index 1.
                    int totalFieldsInSelectedFields = MBString.Str_Ins_Cnt(alertQueryToProcess.Fields, ",") + 1;
                    int totalTablesInSchema = MBString.Str_Ins_Cnt(alertQueryToProcess.Tables, ",") + 1;

                    string[] sFieldsStrings = new string[totalFieldsInSelectedFields + 1];
                    string[] sTables = new string[totalTablesInSchema + 1];
                    int[] iTableNumbers = new int[totalTablesInSchema + 1];
                    // A nonzero return means a record was found and its values are in
                    // sFieldsStrings. Dbs_Nxt_Qry refills them for each further record until it
                    // returns 0, and Dbs_Cls_Qry runs only when at least one record was found.
                    int foundRecord = CBFunctions.Dbs_Opn_Qry(0, alertQueryToProcess.DataPath, sqlStatement, sFieldsStrings, ref fields, ref pendingRecordCount, ref iTableNumbers, ref sTables, ref errorMessageCount);
                    if (foundRecord != 0)
                    {
                        //Loop until all matches are found
                        while (foundRecord != 0)
                        {
                            foundRecordCount++;
                            for (int i = 1; i <= totalFieldsInSelectedFields; i++)
                            {
                                // fieldDescriptions starts at index 0 while sFieldsStrings starts
                                // at 1, hence i - 1.
                                recordExpansion.Append(fieldDescriptions[i - 1] + ":  " + sFieldsStrings[i] + "\r\n");
                                recordExpansionRaw.Append(sFieldsStrings[i] + GlobalValues.CHR165);
                            }
                            recordExpansion.Append("\r\n");
                            recordExpansionRaw.Append(GlobalValues.CHR167);

                            // Test runs stop after the third record, since 3 is the first count
                            // above 2.
                            if ((isTest == true) && (foundRecordCount > 2))
                            {
                                break;
                            }

                            foundRecord = CBFunctions.Dbs_Nxt_Qry(0, sFieldsStrings, fields, pendingRecordCount, iTableNumbers, sTables);
                        }
                        foundRecord = CBFunctions.Dbs_Cls_Qry(ref pendingRecordCount, sTables);

                        string emailMsgForRecord = "BuildTrack Office automatically generated this alert notification from " + MBString.GetCompanyNameFromPath(DataFunctions.GetDataPath()) + "\r\n\r\n";

                        // The email text is the alert's own message, a blank line and the record
                        // list, or just the record list when there is no message.
                        if (alertQueryToProcess.EmailMessage.Length > 0)
                        {
                            emailMsgForRecord = alertQueryToProcess.EmailMessage + "\r\n\r\n" + recordExpansion.ToString();
                        }
                        else
                        {
                            emailMsgForRecord = recordExpansion.ToString();
                        }

                        if (isTest == false)
                        {
                            AlertLoggingHandler.AddEvent(EventTypes.RecordsFound, foundRecordCount.ToString(), alertQueryToProcess.QueryName);
                        }

                        Notification notification = new Notification();
                        notification.Description = alertQueryToProcess.QueryName;
                        notification.Details = recordExpansion.ToString();
                        notification.DisplayFields = alertQueryToProcess.Fields;
                        notification.DisplayGridData = recordExpansionRaw.ToString();
                        notification.EmailSubject =	alertQueryToProcess.EmailSubject;
                        notification.EmailMessage = emailMsgForRecord;
                        notification.EmailPriority = alertQueryToProcess.EmailPriority;
                        notification.RequestReadReceipt = alertQueryToProcess.RequestReadReceipt;
                        notification.EmailToAddresses = alertQueryToProcess.EmailToAddresses;
                        notification.EmailCcAddresses = alertQueryToProcess.EmailCcAddresses;
                        notification.QueryRecordNumber = alertQueryToProcess.RecordNumber;
                        notification.OtherUsersDashboard = alertQueryToProcess.OtherUsersDashboard;

                        // Every output except None and Email includes a dashboard; Email and every
                        // combination that names Email include email.
                        bool isDashboardNotificationMethod = false;

                        switch (alertQueryToProcess.Output)
                        {
                            case AlertOutput.MyDashboard:
                            case AlertOutput.EmailAndMyDashboard:
                            case AlertOutput.OtherDashboard:
                            case AlertOutput.OtherDashboardAndMyDashboard:
                            case AlertOutput.OtherDashboardAndEmail:
                            case AlertOutput.OtherDashboardAndEmailAndMyDashboard:
                                isDashboardNotificationMethod = true;
                                break;
                        }

                        bool isEmailNotificationMethod = false;

                        switch (alertQueryToProcess.Output)
                        {
                            case AlertOutput.Email:
                            case AlertOutput.EmailAndMyDashboard:
                            case AlertOutput.OtherDashboardAndEmail:
                            case AlertOutput.OtherDashboardAndEmailAndMyDashboard:
                                isEmailNotificationMethod = true;
                                break;
                        }

                        if (isDashboardNotificationMethod == true)
                        {
                            // A test run only keeps the notification; no dashboard record is
                            // written.
                            if (isTest == true)
                            {
                                testNotification = notification;
                            }
                            else
                            {
                                //Send a notification to another user's dashboard
                                if (notification.OtherUsersDashboard.Length > 0)
                                {
                                    // Sent whenever a name is set, even for outputs that do not
                                    // name another dashboard, as long as some dashboard output is
                                    // chosen.
                                    if (SendNoticeToOtherUsersDashboard(alertQueryToProcess.DataPath, alertQueryToProcess.User, notification) == true)
                                    {
                                        AlertLoggingHandler.AddEvent(EventTypes.NotificationSentToOtherDashboard, string.Empty, alertQueryToProcess.QueryName, notification.OtherUsersDashboard);
                                    }
                                    else
                                    {
                                        AlertLoggingHandler.AddEvent(EventTypes.NotificationOtherDashboardFailed, string.Empty, alertQueryToProcess.QueryName, notification.OtherUsersDashboard);
                                    }
                                }

                                // The user's own dashboard is written only for outputs that name
                                // it; OtherDashboard alone skips it.
                                switch (alertQueryToProcess.Output)
                                {
                                    case AlertOutput.MyDashboard:
                                    case AlertOutput.EmailAndMyDashboard:
                                    case AlertOutput.OtherDashboardAndMyDashboard:
                                    case AlertOutput.OtherDashboardAndEmailAndMyDashboard:
                                        //Send a notification to this user's dashboard
                                        if (SendNoticeToMyDashboard(alertQueryToProcess.DataPath, alertQueryToProcess.User, notification) == true)
                                        {
                                            AlertLoggingHandler.AddEvent(EventTypes.NotificationSentToMyDashboard, string.Empty, alertQueryToProcess.QueryName);
                                        }
                                        else
                                        {
                                            AlertLoggingHandler.AddEvent(EventTypes.NotificationMyDashboardFailed, string.Empty, alertQueryToProcess.QueryName);
                                        }
                                        break;
                                }
                            }
                        }

                        if (isEmailNotificationMethod == true)
                        {
                            // Cleared so that a message left over from an earlier alert in this
                            // loop is not reported with this one.
                            failureMessage = string.Empty;

                            if (isTest == true)
                            {
                                // A test email goes only to the user's own address; whether it
                                // succeeds or fails, the notification is still kept for display.
                                if (SendTestToEmail(alertQueryToProcess.DataPath, alertQueryToProcess.User, notification, ref failureMessage) == true)
                                {
                                    isTestEmailSuccessfull = true;
                                    testNotification = notification;
                                }
                                else
                                {
                                    isTestEmailSuccessfull = false;
                                    testNotification = notification;
                                    testReturnMessage = failureMessage;
                                }
                            }
                            else
                            {
                                if (SendNoticeToEmail(alertQueryToProcess.DataPath, alertQueryToProcess.User, notification, ref failureMessage) == true)
                                {
                                    AlertLoggingHandler.AddEvent(EventTypes.NotificationSentToEmail, string.Empty, alertQueryToProcess.QueryName);
                                }
                                else
                                {
                                    AlertLoggingHandler.AddEvent(EventTypes.NotificationEmailFailed, failureMessage, alertQueryToProcess.QueryName);
                                }
                            }
                        }
                    }
                    else	//No records were found
                    {
                        // No records: normal runs log this and deliver nothing.
                        if (isTest == false)
                        {
                            AlertLoggingHandler.AddEvent(EventTypes.RecordsNotFound, string.Empty, alertQueryToProcess.QueryName);
                        }
                    }

                    // Slot 20 gets today's date from MBDate.CurDte after every run that reached
                    // the query, with or without records, using the same flag rule as the other
                    // updates.
                    if (isTest == false)
                    {
                        string[] altqryValues = new string[21];
                        altqryValues[20] = MBDate.CurDte();

                        int[] changedValues = new int[21];
                        for (int i = 1; i < changedValues.Length; ++i)
                        {
                            if (i < 20)
                            {
                                changedValues[i] = 1;
                            }
                        }

                        CBFunctions.Dbs_Upd_Rcd(alertQueryToProcess.DataPath, "altqry", altqryValues, changedValues, alertQueryToProcess.RecordNumber.ToString(), "recnum");
                    }
                }
            }

            if (isTest == false)
            {
                // Logged once after all alerts, skipped ones included.
                AlertLoggingHandler.AddEvent(EventTypes.ProcessCompleted);
            }

            return true;
        }
        
        /// <summary>
        /// Writes one alerts record addressed to the running user. Slots 2 and 10 both hold that
        /// user, slot 5 the current date and slot 6 the alert's record number. Returns true when
        /// Dbs_New_Rcd gives a positive value.
        /// </summary>
        private bool SendNoticeToMyDashboard(string dataPath, string userName, Notification notice)
        {
            string[] alertValues = new string[11];
            alertValues[1] = string.Empty;
            alertValues[2] = userName;
            alertValues[3] = notice.Description;
            alertValues[4] = notice.Details;
            alertValues[5] = MBDate.CurDte();
            alertValues[6] = notice.QueryRecordNumber.ToString();
            alertValues[7] = "0";
            alertValues[8] = notice.DisplayFields;
            alertValues[9] = notice.DisplayGridData;
            alertValues[10] = userName;

            return CBFunctions.Dbs_New_Rcd(dataPath, "alerts", alertValues) > 0;
        }

        /// <summary>
        /// Writes the same record as SendNoticeToMyDashboard except that slot 2 names
        /// OtherUsersDashboard, while slot 10 still holds the running user.
        /// </summary>
        private bool SendNoticeToOtherUsersDashboard(string dataPath, string userName, Notification notice)
        {
            string[] alertValues = new string[11];
            alertValues[1] = string.Empty;
            alertValues[2] = notice.OtherUsersDashboard;
            alertValues[3] = notice.Description;
            alertValues[4] = notice.Details;
            alertValues[5] = MBDate.CurDte();
            alertValues[6] = notice.QueryRecordNumber.ToString();
            alertValues[7] = "0";
            alertValues[8] = notice.DisplayFields;
            alertValues[9] = notice.DisplayGridData;
            alertValues[10] = userName;

            return CBFunctions.Dbs_New_Rcd(dataPath, "alerts", alertValues) > 0;
        }

        /// <summary>
        /// Sends from the user's own address to the alert's To and Cc lists. It fails with a
        /// message before sending when the user's email method is Undefined or no address is found;
        /// the method is checked first, so an undefined method is reported even when the address is
        /// also missing.
        /// </summary>
        private bool SendNoticeToEmail(string dataPath, string userName, Notification notice, ref string failureMessage)
        {
            EmailHandler.EmailMethod emailMethod = EmailHandler.GetUsersEmailMethod(dataPath, userName, EmailHandler.EmailSource.Alerts);
            string emailAddress = EmailHandler.GetUsersEmailAddress(dataPath, userName, emailMethod);

            if (emailMethod == EmailHandler.EmailMethod.Undefined)
            {
                failureMessage = "Email method is undefined";
                return false;
            }
            
            if (emailAddress.Length == 0)
            {
                failureMessage = "User's email address is missing";
                return false;
            }

            EmailHandler.EmailData emailDataToSend = EmailHandler.InitializeEmailData();
            emailDataToSend.From = emailAddress;
            emailDataToSend.To = notice.EmailToAddresses;
            emailDataToSend.CC = notice.EmailCcAddresses;
            emailDataToSend.Subject = notice.EmailSubject;
            // The body always starts with a generated-by line naming the company taken from the
            // current data path, then a blank line, then the notification's message.
            emailDataToSend.Body = "BuildTrack Office automatically generated this alert notification from " + MBString.GetCompanyNameFromPath(DataFunctions.GetDataPath()) + ".\r\n\r\n" + notice.EmailMessage;
            emailDataToSend.Priority = notice.EmailPriority;
            emailDataToSend.RequestReadReceipt = notice.RequestReadReceipt;

            return EmailHandler.SendEmail(dataPath, userName, emailMethod, emailDataToSend, ref failureMessage);
        }

        /// <summary>
        /// Runs the same checks as SendNoticeToEmail, but the mail goes to the user alone, its
        /// subject carries a test prefix, and the body opens with a notice that the records are
        /// only examples.
        /// </summary>
        private bool SendTestToEmail(string dataPath, string userName, Notification notice, ref string failureMessage)
        {
            EmailHandler.EmailMethod emailMethod = EmailHandler.GetUsersEmailMethod(dataPath, userName, EmailHandler.EmailSource.Alerts);
            string emailAddress = EmailHandler.GetUsersEmailAddress(dataPath, userName, emailMethod);

            if (emailMethod == EmailHandler.EmailMethod.Undefined)
            {
                failureMessage = "Email method is undefined";
                return false;
            }
            
            if (emailAddress.Length == 0)
            {
                failureMessage = "User's email address is missing";
                return false;
            }

            EmailHandler.EmailData emailDataToSend = EmailHandler.InitializeEmailData();
            emailDataToSend.From = emailAddress;
            emailDataToSend.To.Add(emailAddress);
            emailDataToSend.Subject = "<< TEST >>  " + notice.EmailSubject;
            emailDataToSend.Body = "<< THIS IS ONLY A TEST; THE RECORDS CONTAINED BELOW ARE SIMPLY EXAMPLES TO ILLUSTRATE HOW ACTUAL DATA WILL BE DISPLAYED BY THIS ALERT >>\r\n\r\n";
            emailDataToSend.Body += "BuildTrack Office automatically generated this alert notification from " + MBString.GetCompanyNameFromPath(DataFunctions.GetDataPath()) + ".\r\n\r\n";
            emailDataToSend.Body += notice.EmailMessage;
            emailDataToSend.Priority = notice.EmailPriority;
            emailDataToSend.RequestReadReceipt = notice.RequestReadReceipt;

            return EmailHandler.SendEmail(dataPath, userName, emailMethod, emailDataToSend, ref failureMessage);
        }
        
        /// <summary>
        /// Returns false and names the first menu the user lacks, as menu-submenu-option, for
        /// example "3-12-5". Tables come from PrimaryTable plus the first six characters of each
        /// 13-character entry in Fields, SortFields and SelectFields. It calls
        /// DataFunctions.SetDataPath with the alert's path, which changes the data path for later
        /// calls. checkOtherUser switches the check to OtherUsersDashboard.
        /// </summary>
        public static bool CheckMenuLevelSecurityForAlertQuery(AlertQuery alertQuery, out string menuString, bool checkOtherUser)
        {
            bool isValid = true;
            menuString = string.Empty;
            
            int menu = 0;
            int submenu = 0;
            int option = 0;
            string tableNumber;

            string fieldAndSortStrings = alertQuery.Fields + "," + alertQuery.SortFields + "," + alertQuery.SelectFields;
            string[] fields = fieldAndSortStrings.Split(',');

            string tables = alertQuery.PrimaryTable;
            foreach (string field in fields)
            {
                // Entries of any other length, including the empty ones left by empty lists, add
                // no table; the presence test is a substring search of the table list built so
                // far.
                if (field.Length == 13)
                {
                    if (tables.Contains(field.Substring(0, 6)) == false)
                    {
                        tables = tables + "," + field.Substring(0, 6);
                    }
                }
            }

            string[] tableComponents = tables.Split(',');

            foreach (string tableName in tableComponents)
            {
                // Tables that have no menu numbers are not checked.
                if (DataFunctions.GetMenuNumbersFromTableName(tableName, out menu, out submenu, out option) == true)
                {
                    // Each number is zero-padded to two digits and the three are joined: menu 3,
                    // submenu 12 and option 5 give "031205", the code passed to Dbs_Vfy_Grp.
                    tableNumber = menu.ToString();

                    if (tableNumber.Length == 1)
                    {
                        tableNumber = "0" + menu.ToString();
                    }

                    string subString = submenu.ToString();

                    if (subString.Length == 1)
                    {
                        subString = "0" + submenu.ToString();
                    }

                    string optString = option.ToString();

                    if (optString.Length == 1)
                    {
                        optString = "0" + option.ToString();
                    }

                    string altqryValues = tableNumber + subString + optString;

                    DataFunctions.SetDataPath(alertQuery.DataPath);
                    string user = string.Empty;
                    if (checkOtherUser == true)
                    {
                        user = alertQuery.OtherUsersDashboard;
                    }
                    else
                    {
                        user = alertQuery.User;
                    }
                    // A zero result fails the check. Numbers that are 0 are left out of
                    // menuString, and the loop stops at the first failure.
                    if (DataFunctions.Dbs_Vfy_Grp(altqryValues, user) == 0)
                    {
                        isValid = false;
                        if (menu > 0)
                        {
                            menuString = menu.ToString();
                        }

                        if (submenu > 0)
                        {
                            menuString = menuString + "-" + submenu.ToString();
                        }

                        if (option > 0)
                        {
                            menuString = menuString + "-" + option.ToString();
                        }
                        break;
                    }
                }
            }

            return isValid;
        }
        
        /// <summary>
        /// Passes no data path or user, so isCreatingNewAlert is false and the result is always
        /// after today.
        /// </summary>
        public static DateTime CalculateNextRunDate(QueryFrequency frequency, int dayOfWeekDayOfMonth)
        {
            string dataPath = string.Empty;
            string userName = string.Empty;
            return CalculateNextRunDate(dataPath, userName, frequency, dayOfWeekDayOfMonth, false);
        }
        
        /// <summary>
        /// Returns the next run day for a frequency. Today itself can be returned only when a new
        /// alert is being created with a path and user and the user's scheduled run time has not
        /// yet passed today; otherwise a chosen weekday or day equal to today moves one period
        /// ahead, and Daily gives tomorrow.
        /// </summary>
        public static DateTime CalculateNextRunDate(string dataPath, string userName, QueryFrequency frequency, int dayOfWeekDayOfMonth, bool isCreatingNewAlert)
        {
            DateTime nextRunDate = DateTime.Today;

            bool shouldAlertBeMarkedForNextRun = false;

            if (isCreatingNewAlert == true)
            {
                if ((dataPath.Length > 0) && (userName.Length > 0))
                {
                    shouldAlertBeMarkedForNextRun = !HasAlertsAlreadyRunToday(dataPath, userName);
                }
            }

            if (frequency == QueryFrequency.Weekly)
            {
                // Moves to the chosen weekday in the current Sunday-based week. On a Wednesday (3)
                // with Monday (1) chosen, that is two days back, which is before today, so seven
                // days are added to reach next Monday.
                nextRunDate = DateTime.Today.AddDays(dayOfWeekDayOfMonth - (int)DateTime.Today.DayOfWeek);

                if ((nextRunDate.Date < DateTime.Today) || ((nextRunDate.Date == DateTime.Today) && (shouldAlertBeMarkedForNextRun == false)))
                {
                    nextRunDate = nextRunDate.AddDays(7);
                }
            }
            else if (frequency == QueryFrequency.Monthly)
            {
                // Clamps the chosen day to this month's length, so 31 in a 30-day month gives the
                // 30th.
                int chosenDayOfMonth = dayOfWeekDayOfMonth;
                int daysInThisMonth = System.DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month);

                if (chosenDayOfMonth > daysInThisMonth)
                {
                    chosenDayOfMonth = daysInThisMonth;
                }

                nextRunDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, chosenDayOfMonth);

                if ((nextRunDate.Date < DateTime.Today) || ((nextRunDate.Date == DateTime.Today) && (shouldAlertBeMarkedForNextRun == false)))
                {
                    // AddMonths keeps the day or clamps it to a shorter month, so the original
                    // choice is applied again. With 31 chosen and today the 30th of a 30-day
                    // month, AddMonths gives the 30th of the next month, and when that month has
                    // 31 days the date becomes the 31st.
                    nextRunDate = nextRunDate.AddMonths(1);
                    chosenDayOfMonth = dayOfWeekDayOfMonth;

                    if (chosenDayOfMonth > nextRunDate.Day)
                    {
                        int daysInNextRunMonth = System.DateTime.DaysInMonth(nextRunDate.Year, nextRunDate.Month);

                        if (chosenDayOfMonth > daysInNextRunMonth)
                        {
                            chosenDayOfMonth = daysInNextRunMonth;
                        }

                        nextRunDate = new DateTime(nextRunDate.Year, nextRunDate.Month, chosenDayOfMonth);
                    }
                }
            }
            else	//QueryFrequency.Daily
            {
                if (shouldAlertBeMarkedForNextRun == false)
                {
                    nextRunDate = nextRunDate.AddDays(1);
                }
            }

            return nextRunDate;
        }

        /// <summary>
        /// Reads the user's runtim text from altscd and returns true only when the current clock
        /// time is strictly later, to the minute; dates are not compared. Hours are read before ':'
        /// and minutes before ' '. PM adds 12 to hours below 12 and AM turns 12 into 0, so "1:05
        /// PM" is 13:05 and "12:15 AM" is 0:15.
        /// </summary>
        private static bool HasAlertsAlreadyRunToday(string dataPath, string userName)
        {
            bool returnValue = false;

            int hours;
            int minutes;
            hours = DateTime.Now.TimeOfDay.Hours;
            minutes = DateTime.Now.TimeOfDay.Minutes;

            // The user name is padded to 20 characters with Str_Pad_Wrd to form the usrnme lookup
            // key.
            string time = CBFunctions.Dbs_Get_Fld(dataPath, "altscd", "runtim", MBString.Str_Pad_Wrd(userName, 20), "usrnme");
            bool timeIsPM = time.ToUpper().EndsWith("PM");
            int previousHours = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref time, ":"));
            int previousMinutes = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref time, " "));

            if (timeIsPM == true)
            {
                if (previousHours < 12)
                {
                    previousHours = previousHours + 12;
                }
            }
            else
            {
                if (previousHours == 12)
                {
                    previousHours = 0;
                }
            }

            // Equal hours and minutes give false, so at exactly the scheduled minute the time does
            // not yet count as passed.
            if (hours > previousHours)
            {
                returnValue = true;
            }
            else if (hours == previousHours)
            {
                if (minutes > previousMinutes)
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }
    }
}
