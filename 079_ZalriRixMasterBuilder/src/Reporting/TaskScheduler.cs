/*
 * Keeps the operating system's task scheduler and the rptscd report schedule table in step by
 * running an external task writer executable with command-line switches and reading the task-list
 * text files it leaves behind. ReadTasksFromFile has the writer dump all tasks for one program
 * into a tab-separated file and appends its lines, each ended by "\r", to a string.
 * ReadAllSaraTasks uses that string to delete schedule rows with no matching task on this machine,
 * rebuild GlobalConstants.TaskObjects and copy a field back into rptscd. UpdateTask refreshes one
 * entry of that list from a SARATasks.txt file, so the list must be filled first.
 * SaveSARATaskToScheduler and SaveSAAMTaskToScheduler create tasks, Convert19To20 re-saves an
 * older task line through the first of them, and DeleteTasks removes tasks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// The TaskScheduler class contains methods that manipulate the task scheduler.
    /// </summary>
    /// <remarks>
    /// Most of the methods delegate the scheduling tasks to the task writer executable.
    /// </remarks>
    internal class TaskScheduler
    {
        /// <summary>
        /// Re-creates an older-layout task line as a current task. Fields are taken in order off
        /// the front of taskLine by ref calls with a tab separator, in the same order AddTaskToList
        /// reads them, and whatever is left after the eighteenth field is treated as the old
        /// comment. The task and dummy fields are read only to move past them. The bool result and
        /// HResult from the save are not passed back, so a failure shows only in what
        /// SaveSARATaskToScheduler logs. Convert.ToInt32 throws FormatException on an empty or
        /// non-numeric field, and then nothing is saved.
        /// </summary>
        public void Convert19To20(string taskLine, string reportID, bool enableLogon, bool elevatePrivileges, string windowsUser, string windowsPassword)
        {
            string guid = MBString.Str_Nxt_Stx(ref taskLine, "\t").ToUpper();
            string task = MBString.Str_Nxt_Stx(ref taskLine, "\t");
            int triggerType = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            // The end date is read month, day, year, but the start date further down is read year,
            // month, day; both orders follow the line layout and must stay as they are.
            int endMonth = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int endDay = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int endYear = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int weeksInterval = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int daysOfTheWeek = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int days = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int months = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int whichWeek = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int flags = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int startYear = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int startMonth = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int startDay = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int hr = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            int min = Convert.ToInt32(MBString.Str_Nxt_Stx(ref taskLine, "\t"));
            string dummy_value = MBString.Str_Nxt_Stx(ref taskLine, "\t");
            // ConvertComment sees only the text left after the eighteen fields, so its fixed
            // offset of 63 counts from the start of that remainder.
            string comment = ConvertComment(taskLine);
            int HResult = 0;
            // Arguments are passed in the day, month, year order the save method takes, so start
            // and end values are reordered relative to how they were parsed; the GUID is
            // upper-cased here and again inside the save.
            SaveSARATaskToScheduler(startDay, startMonth, startYear, endDay, endMonth, endYear, hr, min, triggerType, weeksInterval, daysOfTheWeek, days, months, whichWeek, flags, reportID, comment, guid, ref HResult, enableLogon, elevatePrivileges, windowsUser, windowsPassword);
        }

        /// <summary>
        /// This method converts the old comment into the new 2.0 format. The report name is trimmed of its trailing spaces.
        /// </summary>
        /// <param name="taskLine"></param>
        /// <returns></returns>
        private string ConvertComment(string taskLine)
        {
            StringBuilder comment = new StringBuilder("This task has been scheduled by Sage 100 Contractor to run the ");
            // IndexOf is case-sensitive and finds the first "report". The name is taken between
            // offset 63 and this index, so the text must contain "report" at or after offset 63
            // and " for " after it, or Substring throws ArgumentOutOfRangeException.
            int intIndexAfterReportName = taskLine.IndexOf("report");
            //The report name in the old program lines starts at char 64, but is usually padded with right-end spaces.

            string strReportName = taskLine.Substring(63, intIndexAfterReportName - 63).Trim();

            //ending text
            string endingText = taskLine.Substring(intIndexAfterReportName - 1, taskLine.IndexOf(" for ", intIndexAfterReportName) - intIndexAfterReportName + 6);

            //database
            string database = DatabaseConnection.singleton.Database.Name;

            //datasource
            string datasource = DatabaseConnection.Server.DataSource;

            // The result is the fixed opening, the trimmed report name, the old text from the
            // character before "report" through the end of " for ", then the current user,
            // database and data source. Example: with "report" at index 80 and " for " at 95, the
            // ending text starts at 79 with length 95 - 80 + 6 = 21, so its last character is
            // index 99, the trailing space of " for ". Database and data source come from the
            // current connection, not from the old line.
            comment.Append(strReportName).Append(endingText).Append(GlobalConstants.CurUsr).Append(" in the ").Append(database).Append(" database in the ").Append(datasource).Append(" data source.");

            return comment.ToString();
        }

        /// <summary>
        /// Rebuilds GlobalConstants.TaskObjects from the Sara task list and reconciles rptscd with
        /// it. The tasks argument is a seed: ReadTasksFromFile appends the writer's output to it,
        /// so a caller may pass existing lines or an empty string. Three passes follow: find this
        /// machine's schedule rows with no matching task, delete those rows and their fax and email
        /// lists, then add every task line to the list and write one of its fields into the
        /// matching rptscd row.
        /// </summary>
        public void ReadAllSaraTasks(string tasks)
        {
            string[] taskIds = null;
            int invalidTasks = 0;
            string guid = String.Empty;
            string taskLine = String.Empty;
            string trigger = String.Empty;
            string nextRun = String.Empty;

            // Cleared first because AddTaskToList only appends, so a repeated call would otherwise
            // duplicate every entry.
            GlobalConstants.TaskObjects.Clear();

            // ReadTasksFromFile returns false only when running the writer threw. If this block is
            // skipped, invalidTasks stays 0 and nothing is deleted, but the list is still rebuilt
            // from whatever tasks holds. With an empty task list TaskExists never matches, so
            // every row for this machine is marked for deletion.
            if (ReadTasksFromFile("Sage.100.Contractor.Sara.exe", ref tasks) || !String.IsNullOrEmpty(tasks))
            {
                // Single quotes in the machine name are doubled so the name stays inside one SQL
                // string literal.
                string sqlQuery = "SELECT recnum,tskgid FROM rptscd WHERE mchnam = '" + Environment.MachineName.Replace("'", "''") + " '";

                string[] splitString = new string[3];

                RowData dataResult = DatabaseConnection.singleton.Database.ReadData(sqlQuery);

                List<string> resultData = dataResult.GetFieldData();

                foreach (string fieldData in resultData)
                {
                    splitString = MBString.ConvertToStringArray(fieldData);
                    // Each row becomes a string array; the value at index 2 is matched against the
                    // task list and the value at index 1 is kept as the key for deletion.
                    // tasks.ToUpper() gives a new string, so TaskExists consumes a copy and tasks
                    // keeps its full content for the last pass; TaskExists lower-cases both sides
                    // anyway.
                    if (!TaskExists(tasks.ToUpper(), splitString[2].ToUpper()))
                    {
                        invalidTasks++;
                        // Array.Resize on a null array creates a new one. The length invalidTasks
                        // + 1 leaves slot 0 empty, so keys sit at 1 to invalidTasks, matching the
                        // loop below; after two misses the array has length 3 with indexes 1 and 2
                        // filled.
                        Array.Resize(ref taskIds, invalidTasks + 1);
                        taskIds[invalidTasks] = splitString[1];
                    }
                }
            }

            if (invalidTasks > 0)
            {
                // Each stale report gets its own connection and transaction. Commit is reached
                // only if all three deletes succeed; an SQLException is logged and the loop goes
                // on with the next report, while any other exception type leaves the method.
                for (int counter = 1; counter <= invalidTasks; counter++)
                {
                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                // The fax and email list entries for the report are deleted before
                                // the schedule row, all in one transaction. The key is put into
                                // the query unquoted, as a numeric value.
                                MiddleMan.DeleteRecords(transaction, "SELECT ent_id FROM faxlst WHERE rpt_id = " + taskIds[counter]);
                                MiddleMan.DeleteRecords(transaction, "SELECT ent_id FROM emllst WHERE rpt_id = " + taskIds[counter]);
                                // Removes the rptscd row whose recnum equals the same key used for
                                // rpt_id above.
                                MiddleMan.DeleteRecord(transaction, "rptscd", taskIds[counter], "recnum");
                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
                        {
                            Sage.Diagnostics.Log.Exception(sqlEx, "", "");
                        }
                    }
                }
            }

            // One task per "\r"-ended line. The whole line goes to AddTaskToList as a copy, so the
            // local taskLine is not consumed there, and its first two fields are then read again
            // here.
            while (tasks.Length > 0)
            {
                taskLine = MBString.Str_Nxt_Stx(ref tasks, "\r");
                AddTaskToList(taskLine);
                guid = MBString.Str_Nxt_Stx(ref taskLine, "\t");
                // This variable receives the line's second field, the one AddTaskToList stores as
                // Task, not the numeric trigger field; that value is what is written to scedul
                // below.
                trigger = MBString.Str_Nxt_Stx(ref taskLine, "\t");
                if (guid.IndexOf(".") >= 0)
                {
                    // Example: "ABC123.XML" becomes "ABC123". Math.Min changes nothing when the
                    // dot is found, since IndexOf is then always below Length.
                    guid = guid.Substring(0, Math.Min(guid.Length, guid.IndexOf(".")));
                }
                using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            // Called with rptscd, scedul, the second field and the shortened GUID
                            // with tskgid. Each line uses its own connection and transaction, and
                            // an SQLException is logged without stopping the loop.
                            MiddleMan.IsUpdatedField(transaction, "rptscd", "scedul", trigger, guid, "tskgid", false);
                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
                    {
                        Sage.Diagnostics.Log.Exception(sqlEx, "", "");
                    }
                }

            } //While(tasks).Length > 0
        }

        /// <summary>
        /// This method is used to update the tasks variables.
        /// Guid - name
        /// TaskString - contains the data for a particular task line ie everything after Guid - name
        /// </summary>
        /// <param name="guid">(string) - The name of a task</param>
        public void UpdateTask(string guid)
        {
            string tasks = String.Empty;
            string buffer = String.Empty;
            string taskLine = String.Empty;
            // The file name matches the one ReadTasksFromFile builds for the Sara program. When
            // the file does not exist, fileData stays empty and the method returns without
            // touching the list.
            string strFilePath = FileIO.Combine(PathHelper.TempFileFolderSQL, "SARATasks.txt");
            string fileData = String.Empty;
            string scheduler = String.Empty;
            string taskGuid = String.Empty;


            //read in tasklines from file
            if (FileIO.Exist(strFilePath))
            {
                using (StreamReader reader = new StreamReader(strFilePath))
                {
                    while ((buffer = reader.ReadLine()) != null)
                    {
                        if (buffer.Length > 0)
                        {
                            // Empty lines are dropped and each kept line ends with "\r", the
                            // layout ReadTasksFromFile produces, so the same field splitting
                            // applies.
                            fileData = fileData + buffer + "\r";
                        }
                    }
                }

                // Deleted after reading so a later call cannot pick up the same lines again.
                FileIO.Fil_Kil_Fle(strFilePath); // Kill the report tasks file
            }


            // Lines are consumed in order; the loop ends at the first line whose GUID matches,
            // whether or not a list entry matches it.
            while (fileData.Length > 0)
            {
                scheduler = MBString.Str_Nxt_Stx(ref fileData, "\r");
                taskGuid = MBString.Str_Nxt_Stx(ref scheduler, "\t").ToUpper();
                if (taskGuid.IndexOf('.') >= 0)
                {
                    taskGuid = taskGuid.Substring(0, Math.Min(taskGuid.Length, taskGuid.IndexOf('.')));
                }

                // A prefix test: the file GUID, cut at its first dot and upper-cased, is shortened
                // to guid's length and compared with guid upper-cased. Example: guid "rep01"
                // against "REP0123.XML" gives "REP0123", cut to "REP01", a match; a shorter file
                // GUID such as "REP0" cannot match. An empty guid matches the first line.
                if (taskGuid.Substring(0, Math.Min(taskGuid.Length, guid.Length)) == guid.ToUpper())
                {
                    // List entries are matched the same way, but their Guid is not upper-cased
                    // before the compare, so only an entry whose stored GUID is upper case at the
                    // compared positions can match.
                    foreach (TaskObject taskObject in GlobalConstants.TaskObjects)
                    {
                        string taskObjectName = taskObject.Guid;
                        if (taskObjectName.IndexOf('.') >= 0)
                        {
                            taskObjectName = taskObjectName.Substring(0, Math.Min(taskObjectName.Length, taskObjectName.IndexOf('.')));
                        }
                        if (taskObjectName.Substring(0, Math.Min(taskObjectName.Length, guid.Length)) == guid.ToUpper())
                        {
                            // Fields are read in the same order AddTaskToList uses and written
                            // into the existing entry in place; only the first matching entry is
                            // updated before the method returns.
                            taskObject.Task = MBString.Str_Nxt_Str(1, ref scheduler, "\t");
                            taskObject.Trigger = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.EndMonth = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.EndDay = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.EndYear = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.Weeks = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.Daysofweek = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.Days = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.Months = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.WhichWeek = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.Flags = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.StartYear = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.StartMonth = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.StartDay = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.Hour = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.Minute = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref scheduler, "\t"));
                            taskObject.NextRun = MBString.Str_Nxt_Str(1, ref scheduler, "\t");
                            // Everything after the next-run field becomes the comment, including
                            // any tabs still in it.
                            taskObject.Comment = scheduler;
                            return;
                        }
                    }
                    // A matching file line with no matching list entry still ends the method, so
                    // later lines are never examined.
                    return;
                }
            }
        }

        /// <summary>
        /// Parses one tab-separated task line into a new TaskObject and appends it to
        /// GlobalConstants.TaskObjects without checking for an entry with the same GUID. The GUID
        /// is kept as given, with its extension and original case; TaskExists and UpdateTask strip
        /// the extension when comparing. A non-numeric or empty numeric field makes Convert.ToInt32
        /// throw FormatException, and then nothing is added.
        /// </summary>
        private void AddTaskToList(string taskLine)
        {
            string guid = String.Empty;
            string task = String.Empty;
            int flags, endDay, endMonth, endYear, weeks, daysOfTheWeek, days, months, whichWeek, startYear, startMonth, startDay, hour, minute, trigger;
            string NextRun = String.Empty;
            string comment = String.Empty;

            guid = MBString.Str_Nxt_Str(1, ref taskLine, "\t");
            task = MBString.Str_Nxt_Str(1, ref taskLine, "\t");
            trigger = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            endMonth = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            endDay = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            endYear = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            weeks = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            daysOfTheWeek = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            days = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            months = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            whichWeek = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            flags = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            startYear = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            startMonth = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            startDay = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            hour = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            minute = Convert.ToInt32(MBString.Str_Nxt_Str(1, ref taskLine, "\t"));
            // The next-run value is kept as text, and whatever follows it is the comment.
            NextRun = MBString.Str_Nxt_Str(1, ref taskLine, "\t");
            comment = taskLine;
            // The constructor takes the start date first and day before month, unlike the parse
            // order, so a new field has to be placed correctly in both.
            TaskObject taskObject = new TaskObject(guid, task, startDay, startMonth, startYear, endDay, endMonth, endYear, hour, minute, trigger, weeks, daysOfTheWeek, days, months, whichWeek, flags, NextRun, comment);

            GlobalConstants.TaskObjects.Add(taskObject);
        }

        /// <summary>
        /// Scans a "\r"-separated task list for a line whose first tab field, cut at its first dot,
        /// equals strTaskName after trimming and lower-casing both. The list is a by-value string,
        /// so the caller's text is unchanged and each call scans from the top. Example: a line
        /// starting "AB12.XML" matches a name of " ab12 ". An empty list returns false.
        /// </summary>
        private bool TaskExists(string tasks, string strTaskName)
        {
            bool taskExists = false;
            string guid = string.Empty;
            string line = string.Empty;
            while (tasks.Length > 0)
            {
                line = MBString.Str_Nxt_Stx(ref tasks, "\r");
                guid = MBString.Str_Nxt_Stx(ref line, "\t");
                //A guid like REP012345678.XML needs to be shortened to the part before the period
                if (guid.IndexOf(".") >= 0)
                {
                    guid = guid.Substring(0, Math.Min(guid.Length, guid.IndexOf(".")));
                }
                if (guid.Trim().ToLower() == strTaskName.Trim().ToLower())
                {
                    taskExists = true;
                    return taskExists;
                }
            }

            return false;
        }

        /// <summary>
        /// Has the task writer schedule the Sara program with the given date and trigger values,
        /// passed as command-line switches, and sends the Windows password on standard input.
        /// Returns true only when the writer file exists, starts and exits with code 0. HResult
        /// receives the exit code once the process has finished, and keeps its passed value when
        /// the writer file does not exist or an exception comes first.
        /// </summary>
        public bool SaveSARATaskToScheduler(int intStartDay, int intStartMonth, int intStartYear, int intEndDay, int intEndMonth, int intEndYear, int intHr, int intMin, int lngTriggerType, int intWeeksInterval, int intDaysOfTheWeek, int lngDays, int intMonths, int intWhichWeek, int intFlags, string strRptID, string strComment, string strGUID, ref int HResult, bool enableLogon, bool elevatePrivileges, string windowsUser, string windowsPassword)
        {

            bool taskScheduled = false;

            // The database server password goes through omEncryptEx before it is placed in the
            // /Task switch.
            string encryptedPassword = ZalriRix.StringUtilities.MBString.omEncryptEx(DatabaseConnection.Server.Password, true);
            // The /Task value is the report id after an "N", then space-separated KEY=value pairs.
            // Spaces in the login and database name become "<_>" so each value stays a single
            // space-free token; the authentication mode is sent as its integer value.
            string sqlDbConnectionArgument = "N" + strRptID + " " + 
                                        "SERVER=" + DatabaseConnection.Server.DataSource + " " +
                                        "AUTHENTICATION=" + ((int)DatabaseConnection.Server.AuthenticationMode).ToString() + " " +
                                        "LOGIN=" + DatabaseConnection.Server.UserName.Replace(" ", "<_>") + " " +
                                        "PASSWORD=" + encryptedPassword + " " +
                                        "DATABASE=" + DatabaseConnection.singleton.Database.Name.Replace(" ", "<_>");

            //The comment field will contain a leading and trailing quote when passed to the exe
            //      /Comment "Comment"
            strComment = strComment.Replace("/", MBString.CHR165);
            // Slashes and backslashes in the comment are replaced with MBString.CHR165 and CHR163,
            // which keeps the quoted value free of the switch character and of a backslash that,
            // before the closing quote, would escape it under the usual command-line parsing.
            strComment = strComment.Replace("\\", MBString.CHR163);

            //The program directory field will contain a leading and trailing quote when passed to the exe
            string programDirectory = PathHelper.ProgramsFolder;
            // The program folder gets the same replacement, so a path ending in a backslash cannot
            // swallow the closing quote of /Path.
            programDirectory = programDirectory.Replace("/", MBString.CHR165);
            programDirectory = programDirectory.Replace("\\", MBString.CHR163);

            //The /Task argument generated here is still for backwards compatibility (old separate database mode):
            string arguments = " /GUID " + strGUID.ToUpper();
            arguments += " /StartDay " + intStartDay.ToString();
            arguments += " /StartMonth " + intStartMonth.ToString();
            arguments += " /StartYear " + intStartYear.ToString();
            arguments += " /EndDay " + intEndDay.ToString();
            arguments += " /EndMonth " + intEndMonth.ToString();
            arguments += " /EndYear " + intEndYear.ToString();
            arguments += " /Hour " + intHr.ToString();
            arguments += " /Minute " + intMin.ToString();
            arguments += " /Trigger " + lngTriggerType.ToString();
            arguments += " /Weeks " + intWeeksInterval.ToString();
            arguments += " /DaysOfWeek " + intDaysOfTheWeek.ToString();
            arguments += " /Days " + lngDays.ToString();
            arguments += " /Months " + intMonths.ToString();
            arguments += " /WhichWeek " + intWhichWeek.ToString();
            arguments += " /Flags " + intFlags.ToString();
            arguments += " /Comment \"" + strComment + "\"";
            arguments += " /Path \"" + programDirectory + "\"";
            arguments += " /Task \"" + sqlDbConnectionArgument + "\"";  // Still needed for old separate database mode

            //Pass the new Windows task option data:
            arguments += " /EnableLogon \"" + (enableLogon ? 1 : 0).ToString() + "\"";
            arguments += " /ElevatePrivileges \"" + (elevatePrivileges ? 1 : 0).ToString() + "\"";
            // Only the exact, case-sensitive string "SYSTEM" selects the built-in account: it gets
            // the «SYSTEM» keyword, an empty /Password, and nothing is written to standard input.
            if (windowsUser == "SYSTEM")
            {
                //Use the special Task Scheduler "SYSTEM" keyword.
                arguments += " /UserID \"«SYSTEM»\"";
                arguments += " /Password \"" + string.Empty + "\"";
            }
            else
            {
                // As in the alert version, the user here is quoted with the slash and backslash
                // substitution. The password goes to the task writer on its standard input, not
                // on its command line.
                arguments += " /UserID \"" + windowsUser.Replace("/", MBString.CHR165).Replace("\\", MBString.CHR163) + "\"";
                // For any other user the /Password value is empty and /PasswordOnInput follows it.
                // A null windowsUser throws NullReferenceException at the Replace above, outside
                // the try, so it reaches the caller.
                arguments += " /Password \"\" /PasswordOnInput";
            }
            arguments += " /ExecuteProgram \"Sage.100.Contractor.Sara.exe\"";
            // The result of the cloud check is appended as True or False by bool.ToString.
            arguments += " /IsSageCloud " + Sage.Cloud.IsSageCloud().ToString();

            // The writer is looked for only in ProgramsFolder; if the file does not exist nothing
            // runs and false is returned.
            string travis = FileIO.Combine(PathHelper.ProgramsFolder, "Sage.100.Contractor.TaskWriter.exe");
            if (FileIO.Exist(travis))
            {
                try
                {
                    ProcessStartInfo travisRequest = new ProcessStartInfo();
                    // The full path: without the shell, Mono does not find a program by a relative path.
                    travisRequest.FileName = Path.GetFullPath(travis);
                    travisRequest.Arguments = arguments;
                    travisRequest.WindowStyle = ProcessWindowStyle.Hidden;
                    travisRequest.CreateNoWindow = true;
                    travisRequest.UseShellExecute = false;
                    // Standard input is redirected, which requires UseShellExecute to be false;
                    // output and error are not captured.
                    travisRequest.RedirectStandardInput = true;

                    using (Process heDeliversPizzas = Process.Start(travisRequest))
                    {
                        // The password is written as UTF-8 without a byte-order mark, so only its
                        // bytes reach the writer; a null password writes nothing. Disposing the
                        // writer closes standard input before WaitForExit, so a writer that reads
                        // to end of input can finish.
                        using (StreamWriter input = new StreamWriter(heDeliversPizzas.StandardInput.BaseStream, new UTF8Encoding(false)))
                        {
                            if (windowsUser != "SYSTEM")
                                input.Write(windowsPassword);
                        }
                        heDeliversPizzas.WaitForExit();
                        // Any nonzero exit code counts as failure and is handed back unchanged in
                        // HResult.
                        HResult = heDeliversPizzas.ExitCode;
                        if (HResult == 0)
                        {
                            taskScheduled = true;
                        }
                        else
                        {
                            taskScheduled = false;
                        }
                    }
                }
                catch (Exception taskEx)
                {
                    // Exceptions from starting the process, writing to it or waiting are logged
                    // and reported as false.
                    Sage.Diagnostics.Log.Exception(taskEx, "", "");
                    taskScheduled = false;
                }
            }

            return taskScheduled;
        }

        /// <summary>
        /// Follows the same flow as SaveSARATaskToScheduler but schedules the Saam program, with
        /// these differences: the /Task value has no report-id prefix, the GUID is passed in the
        /// case given, and both user and password get the slash and backslash replacement before
        /// use. Because the password is replaced before it is written to standard input, the writer
        /// receives CHR165 and CHR163 wherever the password held a slash or backslash.
        /// </summary>
        public bool SaveSAAMTaskToScheduler(int intStartDay, int intStartMonth, int intStartYear, int intEndDay, int intEndMonth, int intEndYear, int intHr, int intMin, int lngTriggerType, int intWeeksInterval, int intDaysOfTheWeek, int lngDays, int intMonths, int intWhichWeek, int intFlags, string strRptID, string strComment, string strGUID, ref int HResult, bool enableLogon, bool elevatePrivileges, string windowsUser, string windowsPassword)
        {

            bool taskScheduled = false;

            string encryptedPassword = ZalriRix.StringUtilities.MBString.omEncryptEx(DatabaseConnection.Server.Password, true);
            string sqlDbConnectionArgument = "SERVER=" + DatabaseConnection.Server.DataSource + " " +
                                        "AUTHENTICATION=" + ((int)DatabaseConnection.Server.AuthenticationMode).ToString() + " " +
                                        "LOGIN=" + DatabaseConnection.Server.UserName.Replace(" ", "<_>") + " " +
                                        "PASSWORD=" + encryptedPassword + " " +
                                        "DATABASE=" + DatabaseConnection.singleton.Database.Name.Replace(" ", "<_>");

            strComment = strComment.Replace("/", MBString.CHR165);
            strComment = strComment.Replace("\\", MBString.CHR163);

            string tempPath = PathHelper.ProgramsFolder;
            tempPath = tempPath.Replace("/", MBString.CHR165);
            tempPath = tempPath.Replace("\\", MBString.CHR163);

            // The replacement happens before the SYSTEM test, which it cannot affect since
            // "SYSTEM" contains neither character. Replace throws NullReferenceException on a null
            // user or password, outside the try.
            windowsUser = windowsUser.Replace("/", MBString.CHR165);
            windowsUser = windowsUser.Replace("\\", MBString.CHR163);

            windowsPassword = windowsPassword.Replace("/", MBString.CHR165);
            windowsPassword = windowsPassword.Replace("\\", MBString.CHR163);

            string arguments = " /GUID " + strGUID;
            arguments += " /StartDay " + intStartDay.ToString();
            arguments += " /StartMonth " + intStartMonth.ToString();
            arguments += " /StartYear " + intStartYear.ToString();
            arguments += " /EndDay " + intEndDay.ToString();
            arguments += " /EndMonth " + intEndMonth.ToString();
            arguments += " /EndYear " + intEndYear.ToString();
            arguments += " /Hour " + intHr.ToString();
            arguments += " /Minute " + intMin.ToString();
            arguments += " /Trigger " + lngTriggerType.ToString();
            arguments += " /Weeks " + intWeeksInterval.ToString();
            arguments += " /DaysOfWeek " + intDaysOfTheWeek.ToString();
            arguments += " /Days " + lngDays.ToString();
            arguments += " /Months " + intMonths.ToString();
            arguments += " /WhichWeek " + intWhichWeek.ToString();
            arguments += " /Flags " + intFlags.ToString();
            arguments += " /Comment \"" + strComment + "\"";
            arguments += " /Path \"" + tempPath + "\"";
            arguments += " /Task \"" + sqlDbConnectionArgument + "\"";  // Still needed for old separate database mode

            //Pass the new Windows task option data:
            arguments += " /EnableLogon \"" + (enableLogon ? 1 : 0).ToString() + "\"";
            arguments += " /ElevatePrivileges \"" + (elevatePrivileges ? 1 : 0).ToString() + "\"";
            if (windowsUser == "SYSTEM")
            {
                //Use the special Task Scheduler "SYSTEM" keyword.
                arguments += " /UserID \"«SYSTEM»\"";
                arguments += " /Password \"" + string.Empty + "\"";
            }
            else
            {
                // The user value here already carries the replacement made above.
                arguments += " /UserID \"" + windowsUser + "\"";
                // The password goes to the task writer on its standard input, not on its command line.
                arguments += " /Password \"\" /PasswordOnInput";
            }
            arguments += " /ExecuteProgram \"Sage.100.Contractor.Saam.exe\"";
            arguments += " /IsSageCloud " + Sage.Cloud.IsSageCloud().ToString();

            string travis = FileIO.Combine(PathHelper.ProgramsFolder, "Sage.100.Contractor.TaskWriter.exe");
            if (FileIO.Exist(travis))
            {
                try
                {
                    ProcessStartInfo travisRequest = new ProcessStartInfo();
                    // The full path: without the shell, Mono does not find a program by a relative path.
                    travisRequest.FileName = Path.GetFullPath(travis);
                    travisRequest.Arguments = arguments;
                    travisRequest.WindowStyle = ProcessWindowStyle.Hidden;
                    travisRequest.CreateNoWindow = true;
                    travisRequest.UseShellExecute = false;
                    travisRequest.RedirectStandardInput = true;

                    using (Process heDeliversPizzas = Process.Start(travisRequest))
                    {
                        using (StreamWriter input = new StreamWriter(heDeliversPizzas.StandardInput.BaseStream, new UTF8Encoding(false)))
                        {
                            // The replaced user string is tested again; for SYSTEM the stream is
                            // only closed, with nothing written.
                            if (windowsUser != "SYSTEM")
                                input.Write(windowsPassword);
                        }
                        heDeliversPizzas.WaitForExit();
                        // As in the Sara version, only exit code 0 gives true.
                        HResult = heDeliversPizzas.ExitCode;
                        if (HResult == 0)
                        {
                            taskScheduled = true;
                        }
                        else
                        {
                            taskScheduled = false;
                        }
                    }
                }
                catch (Exception taskEx)
                {
                    Sage.Diagnostics.Log.Exception(taskEx, "", "");
                    taskScheduled = false;
                }
            }

            return taskScheduled;
        }

        /// <summary>
        /// This method deletes the tasks associated with a report.
        /// </summary>
        /// <param name="taskGUIDs">guid of the tasks to be removed</param>
        /// <returns>(bool) - true if the task writer ran, false otherwise</returns>
        public bool DeleteTasks(string taskGUIDs)
        {
            // Uses the current writer, not the one in ProgramsFolderLegacy.
            return DeleteTasks(taskGUIDs, false);
        }

        /// <summary>
        /// Delete all Tasks for a given GUID
        /// </summary>
        /// <param name="taskGUIDs">
        /// Comma or Line-Return separated list of GUID
        /// </param>
        /// <param name="isMigration">
        /// Whether or not we're in the process of migration, in which case the task will be deleted as a Version 1.9.X task (ZalriRix.TaskWriter.exe)
        /// </param>
        /// <returns></returns>
        public bool DeleteTasks(string taskGUIDs, bool isMigration)
        {
            // The GUID list is passed as the entire argument string, with no switches added, so
            // whatever format the caller gives is what the writer receives.
            string spb = FileIO.Combine(PathHelper.ProgramsFolder, "Sage.100.Contractor.TaskWriter.exe");
            if (isMigration)
            {
                // Migration runs the writer in ProgramsFolderLegacy instead; if the chosen file
                // does not exist the method returns false without running anything.
                spb = FileIO.Combine(PathHelper.ProgramsFolderLegacy, "ZalriRix.TaskWriter.exe");
            }

            bool DeleteTaskScheduler = false;
            if (FileIO.Exist(spb))
            {
                try
                {
                    ProcessStartInfo pistachio = new ProcessStartInfo();
                    pistachio.FileName = spb;
                    pistachio.Arguments = taskGUIDs;
                    pistachio.WindowStyle = ProcessWindowStyle.Hidden;
                    pistachio.CreateNoWindow = true;
                    // Shell execution is used here, unlike the save methods, since nothing is
                    // redirected.
                    pistachio.UseShellExecute = true;

                    using (Process pope = Process.Start(pistachio))
                    {
                        pope.WaitForExit();
                        // True means the writer was found, started and exited; its exit code is
                        // not checked. An exception of any type gives false and is not logged.
                        DeleteTaskScheduler = true;
                    }
                }
                catch
                {
                    DeleteTaskScheduler = false;
                }
            }
            return DeleteTaskScheduler;
        }

        /// <summary>
        /// Runs the task writer with /Command AllTasks for one program, then appends each non-empty
        /// line of the file it leaves to tasks, ending each with "\r"; text already in tasks stays
        /// ahead of the new lines. The Sara and Saam names use the current writer and
        /// TempFileFolderSQL, any other name the writer and temp folder in the Legacy paths.
        /// Returns false only when starting or waiting for the writer throws; if the writer or its
        /// output file does not exist, the result is true with tasks unchanged.
        /// </summary>
        internal bool ReadTasksFromFile(string executableName, ref string tasks)
        {
            bool tasksFile = true;
            string strFilePath = string.Empty;
            string spb = string.Empty;
            string arguments = string.Empty;
            string tempPath = string.Empty;

            //Sage 100 Contractor TW
            if (executableName == "Sage.100.Contractor.Sara.exe" || executableName == "Sage.100.Contractor.Saam.exe")
            {
                spb = FileIO.Combine(PathHelper.ProgramsFolder, "Sage.100.Contractor.TaskWriter.exe");
                // Example: the Sara executable's name reduces to "Sara" in GetBasicProgramName, so
                // the list is read from SaraTasks.txt in TempFileFolderSQL.
                strFilePath = FileIO.Combine(PathHelper.TempFileFolderSQL, GetBasicProgramName(executableName) + "Tasks.txt");
                tempPath = PathHelper.TempFileFolderSQL;
            }
            else
            {
                //Sage 100 Contractor Legacy TW
                spb = FileIO.Combine(PathHelper.ProgramsFolderLegacy, "ZalriRix.TaskWriter.exe");
                string executeBaseName = GetBasicProgramName(executableName);
                // Only the text after the last dot is kept. Example: "A.B.Report.exe" gives
                // "A.B.Report", then "Report", so the file is ReportTasks.txt; with no dot,
                // LastIndexOf returns -1 and the whole name is kept.
                executeBaseName = executeBaseName.Substring(executeBaseName.LastIndexOf(".") + 1);
                strFilePath = FileIO.Combine(PathHelper.TempFileFolderLegacy, executeBaseName + "Tasks.txt");
                tempPath = PathHelper.TempFileFolderLegacy;
            }

            // An old file is removed first so a writer run that leaves no file cannot feed stale
            // lines into tasks.
            FileIO.Fil_Kil_Fle(strFilePath);
            tempPath = tempPath.Replace("/", MBString.CHR165);
            tempPath = tempPath.Replace("\\", MBString.CHR163);
            arguments = " /GUID None";
            arguments += " /Command AllTasks";
            arguments += " /Path \"" + tempPath + "\"";
            // The program name is appended unquoted, so a name containing spaces would split into
            // separate arguments.
            arguments += " /ExecuteProgram " + executableName;
            arguments += " /IsSageCloud " + Sage.Cloud.IsSageCloud().ToString();

            if (FileIO.Exist(spb))
            {
                try
                {
                    ProcessStartInfo taskWriter = new ProcessStartInfo();
                    taskWriter.FileName = spb;
                    taskWriter.Arguments = arguments;
                    taskWriter.WindowStyle = ProcessWindowStyle.Hidden;
                    taskWriter.CreateNoWindow = true;
                    taskWriter.UseShellExecute = true;

                    using (Process proc = Process.Start(taskWriter))
                    {
                        proc.WaitForExit();

                    }
                }
                catch (Exception taskEx)
                {
                    Sage.Diagnostics.Log.Exception(taskEx, "", "");
                    tasksFile = false;
                }

                // The file is still read when the wait threw, if it exists; Encoding.Default
                // decides how its bytes are turned into text.
                if (FileIO.Exist(strFilePath))
                {
                    using (StreamReader reader = new StreamReader(strFilePath, Encoding.Default))
                    {
                        string buffer = string.Empty;
                        while ((buffer = reader.ReadLine()) != null)
                        {
                            if (buffer.Length > 0)
                            {
                                tasks = tasks + buffer + "\r";
                            }
                        }
                    }
                }
            }

            // Removed after reading so the next call starts without it.
            FileIO.Fil_Kil_Fle(strFilePath); // Kill the task file
            return tasksFile;
        }

        /// <summary>
        /// This method creates the base name associated with the supplied parameter.
        /// </summary>
        /// <param name="executableName">The name of the program executable.</param>
        /// <returns>The base program name.</returns>
        /// <remarks>
        /// The base program name is the program name prior to any decorations (Sage.100.Contractor).
        /// </remarks>
        private string GetBasicProgramName(string executableName)
        {
            string programExecutableAbbreviatedName = string.Empty;
            // Removes the extension, then the 20-character prefix tested below when the name
            // starts with it in any case. Example: the Sara executable's name becomes "Sara"; a
            // name without the prefix keeps its whole extension-less form.
            string executableNameWithoutExtension = Path.GetFileNameWithoutExtension(executableName);
            if (executableNameWithoutExtension.ToLower().StartsWith("sage.100.contractor."))
            {
                // 20 is the length of the prefix string tested just above, so only the part after
                // its last dot remains.
                programExecutableAbbreviatedName = executableNameWithoutExtension.Substring(20);
            }
            else
            {
                programExecutableAbbreviatedName = executableNameWithoutExtension;
            }

            return programExecutableAbbreviatedName;
        }
    }
}
