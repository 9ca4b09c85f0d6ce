using Sage.Diagnostics;
using NorveTor.Database;
using NorveTor.SQL;
using static NorveTor.SQL.Server;
using ZalriRix.DatabaseAdministration.Migration_Tab;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;

namespace ZalriRix.DatabaseAdministration
{
    internal static class TaskManager
    {
        #region Variables / Constants

        /// <summary>
        /// Types of retentions avaliable for backup and restore and scehduled maintenance.
        /// </summary>
        internal enum BackupRetention
        {
            /// <summary>
            /// The Description text is what GetFormattedBackupRetentionForTask shows, and the
            /// numeric value is passed to the task as MAX_BACKUPS.
            /// </summary>
            [System.ComponentModel.Description("Keep All")]
            All = 0,
            [System.ComponentModel.Description("Keep Only Latest")]
            OnlyLatest = 1,
            /// <summary>
            /// Values from 7 upward are day counts, e.g. TwoWeeks is 14.
            /// </summary>
            [System.ComponentModel.Description("Keep One Week")]
            OneWeek = 7,
            [System.ComponentModel.Description("Keep Two Weeks")]
            TwoWeeks = 14,
            [System.ComponentModel.Description("Keep Three Weeks")]
            ThreeWeeks = 21,
            [System.ComponentModel.Description("Keep Four Weeks")]
            FourWeeks = 28,
        }

        /// <summary>
        /// List of available tasks for maintenance and narrative.
        /// </summary>
        internal static List<TaskObject> Tasks = new List<TaskObject>();
        #endregion Variables / Constants

        #region Properties
        internal static string userAccountForTasks { get; set; }
        internal static string userAccountPassword { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Save the settings in the form of a TaskObject to the Tasks collection. Schedules a daily backup and maintenance of the database to occcur at the specified time.
        /// </summary>
        /// <param name="serverName">Server name to run the task against</param>
        /// <param name="databaseName">Database Name to run the task against</param>
        /// <param name="scheduleSettings">ScheduleSettings object containing the user selected time the backup and maintenance should occur, and the max number of backups to retain</param>
        internal static void CreateSchedule(string serverName, string databaseName, ScheduleSettings scheduleSettings)
        {
            string newTaskId = string.Empty;

            // if the selected database already has a scheduled maintenance set, delete it before scheduling a new one
            TaskObject dbTask = GetTaskObjectForDatabase(databaseName);
            // Only one task per database is kept, so any existing one is removed first.
            if (dbTask != null)
                DeleteTaskFromScheduler(dbTask.TaskID);

            TimeSpan scheduledTime = scheduleSettings.GetSelectedTime();
            int maxBackups = (int)scheduleSettings.GetSelectedBackupRetention();

            // Encrypt the password because the scheduled task is run as another process
            string password = MBString.omEncryptEx(Program.ConnectedServer.Password);

            // The plain password is never passed to the task writer, only the encrypted form.
            if (SaveTaskToScheduler(scheduledTime, serverName, Program.ConnectedServer.AuthenticationMode, Program.ConnectedServer.UserName, password, databaseName, maxBackups, out newTaskId))
            {
                // The in-memory list only gains the task when the task writer exits with code 0.
                Tasks.Add(new TaskObject(newTaskId, serverName, databaseName, scheduledTime, maxBackups));
            }

            // The last chosen settings are recorded even if scheduling failed.
            Main.Scheduler_LastScheduledTime = scheduledTime;
            Main.Scheduler_LastMaxBackups = maxBackups;
        }

        /// <summary>
        /// Writes the task to the Windows Scheduled Tasks queue, and the user settings to a file for retrieval and future reference.
        /// </summary>
        /// <param name="scheduledTime">the time of day the backup and maintenance task should run</param>
        /// <param name="serverName">the SQL server name the database resides on</param>
        /// <param name="authentication">Whether the login used to connect to SQL server is a windows domain account or a SQL login</param>
        /// <param name="databaseLogin">the login used to access the commpany admin database</param>
        /// <param name="databasePassword">the password of the account used to access the commpany admin database</param>
        /// <param name="databaseName">the company admin database name</param>
        /// <param name="backupRetention">the number of backups to retain, including their rename of the existing database</param>
        /// <param name="taskId">the id of the scheduled task automatically generated and saved to the output parameter</param>
        private static bool SaveTaskToScheduler(TimeSpan scheduledTime, string serverName, Authentication authentication, string databaseLogin, string databasePassword, string databaseName, int backupRetention, out string taskId)
        {
            bool success = false;
            taskId = string.Empty;

            string taskUserAccount = WindowsIdentity.GetCurrent().Name;

            // these are all fine defaults
            int c_intAccountInformation = 0;
            int intFlags = 0;
            int intMaximumRunTime = 0;
            int intPriority = 0;
            int intMinimumIdlePeriod = 0;
            int intExitCode = 0;
            int intEndMonth = 0;
            int intMonths = 0;
            int intStartDay = DateTime.Now.Day;
            int intStartMonth = DateTime.Now.Month;
            int intStartYear = DateTime.Now.Year;
            int intHour = scheduledTime.Hours;
            int intMinute = scheduledTime.Minutes;
            int intTrigger = 1; //Daily
            int intDaysOfWeek = SetDaysOfWeek(scheduledTime);

            string strApplicationName = string.Empty;
            string strProgramPath = string.Empty;

            string strComment = "This task has been scheduled by Sage 100 Contractor to run database maintenance and a backup of " + databaseName + ".";

            // The upper-case GUID becomes the task ID stored in the task list and later used for
            // deletion.
            string newTaskId = Convert.ToString(Guid.NewGuid()).ToUpper();
            string strTaskWriterExe = Path.Combine(PathHelper.ProgramsFolder, "Sage.100.Contractor.TaskWriter.exe");

            // Spaces in the login and database name become "<_>" so the value survives as one
            // argument; LoadTasksFromScheduler reverses it for the database name.
            strApplicationName = "SERVER=" + serverName + " AUTHENTICATION=" + ((int)authentication).ToString() + " LOGIN=" + databaseLogin.Replace(" ", "<_>") + " PASSWORD=" + databasePassword + " DATABASE=" + databaseName.Replace(" ", "<_>") + " MAX_BACKUPS=" + backupRetention.ToString();
            // Slashes and backslashes are swapped for replacement characters before being put on
            // the command line, for both the comment and the path.
            strComment = strComment.Replace("/", MBString.CHR165);
            strComment = strComment.Replace("\\", MBString.CHR163);

            strProgramPath = PathHelper.ProgramsFolder;
            strProgramPath = strProgramPath.Replace("/", MBString.CHR165);
            strProgramPath = strProgramPath.Replace("\\", MBString.CHR163);

            //************
            // COMMAND LINE SWITCHES
            //************

            string strCommandLine = " /GUID " + newTaskId;
            strCommandLine += " /StartDay " + intStartDay.ToString();
            strCommandLine += " /StartMonth " + intStartMonth.ToString();
            strCommandLine += " /StartYear " + intStartYear.ToString();
            // These switches reuse zero-valued variables under other names, so every one sends 0.
            strCommandLine += " /EndDay " + intMaximumRunTime.ToString();
            strCommandLine += " /EndMonth " + intEndMonth.ToString();
            strCommandLine += " /EndYear " + intExitCode.ToString();
            strCommandLine += " /Hour " + intHour.ToString();
            strCommandLine += " /Minute " + intMinute.ToString();
            strCommandLine += " /Trigger " + intTrigger.ToString();
            strCommandLine += " /Weeks " + intMinimumIdlePeriod.ToString();
            strCommandLine += " /DaysOfWeek " + intDaysOfWeek.ToString();
            strCommandLine += " /Days " + intPriority.ToString();
            strCommandLine += " /Months " + intMonths.ToString();
            strCommandLine += " /WhichWeek " + c_intAccountInformation.ToString();
            strCommandLine += " /Flags " + intFlags.ToString();
            strCommandLine += " /Comment \"" + strComment + "\"";
            strCommandLine += " /Path \"" + strProgramPath + "\"";
            strCommandLine += " /Task \"" + strApplicationName + "\"";
            strCommandLine += " /ExecuteProgram \"Sage.100.Contractor.SADMB.exe\"";
            strCommandLine += " /EnableLogon 1";
            strCommandLine += " /ElevatePrivileges 1";

            // The SYSTEM account is sent as a marked user ID with an empty password.
            if (userAccountForTasks == "SYSTEM")
            {
                strCommandLine += " /UserID \"«SYSTEM»\"";
                strCommandLine += " /Password \"" + string.Empty + "\"";
            }
            else
            {
                strCommandLine += " /UserID \"" + userAccountForTasks + "\"";
                // The password goes to the task writer on its standard input, not on its command line.
                strCommandLine += " /Password \"\" /PasswordOnInput";
            }

            strCommandLine += " /IsSageCloud " + Cloud.IsSageCloud();

            //************
            // EXECUTION
            //************
            if (File.Exists(strTaskWriterExe))
            {
                ProcessStartInfo StartInfo = new ProcessStartInfo();
                // The full path: without the shell, Mono does not find a program by a relative path.
                StartInfo.FileName = Path.GetFullPath(strTaskWriterExe);
                StartInfo.Arguments = strCommandLine;
                StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                StartInfo.CreateNoWindow = true;
                StartInfo.UseShellExecute = false;
                StartInfo.RedirectStandardInput = true;

                try
                {
                    using (Process p = Process.Start(StartInfo))
                    {
                        using (StreamWriter input = new StreamWriter(p.StandardInput.BaseStream, new UTF8Encoding(false)))
                        {
                            if (userAccountForTasks != "SYSTEM")
                                input.Write(userAccountPassword);
                        }
                        // The call blocks until the task writer exits; only exit code 0 counts as
                        // success.
                        p.WaitForExit();
                        if (p.ExitCode == 0)
                        {
                            // task writer completed successfully
                            taskId = newTaskId;
                            success = true;
                        }
                        else
                        {
                            success = false;
                        }
                    }
                }
                catch (Exception ExceptionSystem)
                {
                    Log.Exception(ExceptionSystem);
                    success = false;
                }
            }

            // Returns false without any log entry when the task writer executable is not present.
            return success;
        }

        /// <summary>
        /// Loads the tasks from the Windows Scheduled Tasks queue
        /// </summary>
        internal static bool LoadTasksFromScheduler()
        {
            bool success = true;
            // Clear out the "current list" of Tasks
            TaskManager.Tasks.Clear();

            string strCommandLine = string.Empty;
            string tempFolderSQL = string.Empty;
            string strTaskWriterExe = Path.Combine(PathHelper.ProgramsFolder, "Sage.100.Contractor.TaskWriter.exe");
            string strTempFile = Path.Combine(PathHelper.TempFileFolderSQL, "SADMBTasks.txt");
            // Any leftover output file is removed first so old results are never read.
            File.Delete(strTempFile);

            tempFolderSQL = PathHelper.TempFileFolderSQL;
            tempFolderSQL = tempFolderSQL.Replace("/", MBString.CHR165);
            tempFolderSQL = tempFolderSQL.Replace("\\", MBString.CHR163);

            strCommandLine = " /GUID None";
            strCommandLine += " /Command AllTasks";
            strCommandLine += " /Path \"" + tempFolderSQL + "\"";
            strCommandLine += " /ExecuteProgram Sage.100.Contractor.SADMB.exe";
            strCommandLine += " /IsSageCloud " + Cloud.IsSageCloud();

            if (File.Exists(strTaskWriterExe))
            {
                ProcessStartInfo StartInfo = new ProcessStartInfo();
                StartInfo.FileName = strTaskWriterExe;
                StartInfo.Arguments = strCommandLine;
                StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                StartInfo.CreateNoWindow = true;
                StartInfo.UseShellExecute = true;

                try
                {
                    using (Process p = Process.Start(StartInfo))
                        p.WaitForExit();
                }
                catch (Exception ExceptionSystem)
                {
                    Log.Exception(ExceptionSystem);
                    success = false;
                }

                if (File.Exists(strTempFile))
                {
                    using (StreamReader sr = new StreamReader(strTempFile, Encoding.Default))
                    {
                        string strLine;
                        while ((strLine = sr.ReadLine()) != null)
                        {
                            if (strLine.Length > 0)
                            {
                                string strTaskName = MBString.Str_Nxt_Stx(ref strLine, "\t");
                                string strServerName = MBString.Str_Nxt_Stx(ref strLine, "\t");
                                string strDatabaseName = MBString.Str_Nxt_Stx(ref strLine, "\t").Replace("<_>", " ");
                                int maxBackups = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strLine, "\t"));
                                // The hour and minute follow the retention field in each
                                // tab-separated line, and the field order must match what the task
                                // writer writes.
                                int scheduleTimeHour = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(15, ref strLine, "\t"));
                                int scheduleTimeMinute = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strLine, "\t"));
                                string encrPassword = MBString.Str_Nxt_Str(2, ref strLine, "\t");

                                // only add tasks that match the actively connected server
                                if (strServerName == DatabaseManager.DataSource)
                                {
                                    TaskObject newTask = new TaskObject(strTaskName, strServerName, strDatabaseName, new TimeSpan(scheduleTimeHour, scheduleTimeMinute, 0), maxBackups);
                                    Tasks.Add(newTask);
                                }
                            }
                        }
                    }
                }
            }

            // The output file is deleted after reading so it is not left in the temp folder.
            File.Delete(strTempFile);

            return success;
        }

        /// <summary>
        /// Calls the Task Writer application to remove the specified Task from the Windows Task Scheduler Queue.
        /// </summary>
        /// <param name="taskID">ID of the Task to delete from the queue</param>
        /// <returns>Boolean - Whether or not the call was successful</returns>
        internal static bool DeleteTaskFromScheduler(string taskID)
        {
            string strTaskWriterExe = Path.Combine(PathHelper.ProgramsFolder, "Sage.100.Contractor.TaskWriter.exe");
            bool success = false;
            if (File.Exists(strTaskWriterExe))
            {
                ProcessStartInfo StartInfo = new ProcessStartInfo();
                StartInfo.FileName = strTaskWriterExe;
                // Only the task ID is passed, with no switches.
                StartInfo.Arguments = taskID;
                StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                StartInfo.CreateNoWindow = true;
                StartInfo.UseShellExecute = true;

                try
                {
                    using (Process p = Process.Start(StartInfo))
                        p.WaitForExit();

                    // The task is dropped from the list whatever the process exit code was.
                    TaskObject taskToRemove = Tasks.Find(x => x.TaskID == taskID);
                    if (taskToRemove != null && (Tasks.Contains(taskToRemove)))
                        Tasks.Remove(taskToRemove);

                    success = true;
                }
                catch (Exception ExceptionSystem)
                {
                    Log.Exception(ExceptionSystem);
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Returns the associated TaskObject for a given database name
        /// </summary>
        /// <param name="databaseName">name of the database to find an associated TaskObject with</param>
        /// <returns>TaskObject or null if a task is not found</returns>
        internal static TaskObject GetTaskObjectForDatabase(string databaseName)
        {
            // Returns the first match only, which relies on one task per database.
            return Tasks.Find(x => x.DatabaseName == databaseName);
        }

        /// <summary>
        /// Returns the scheduled time in a human readable form (non-24 hour) for a task
        /// </summary>
        /// <param name="taskObject">the task object for which to retrieve the scheduled time</param>
        /// <returns>empty string if passed in task is null or value not found</returns>
        internal static string GetFormattedScheduledTimeForTask(TaskObject taskObject)
        {
            string formattedScheduledTime = string.Empty;

            int hour = 0;
            int minute = 0;
            string amOrPM = string.Empty;
            if (taskObject != null)
            {
                hour = taskObject.ScheduledTime.Hours;
                minute = taskObject.ScheduledTime.Minutes;

                // Converts 24-hour to 12-hour form, e.g. 0:05 gives "12:05 AM" and 13:30 gives
                // "1:30 PM".
                if (hour == 0)
                {
                    hour = 12;
                    amOrPM = "AM";
                }
                else if (hour == 12)
                {
                    amOrPM = "PM";
                }
                else if (hour == 24)
                {
                    hour -= 12;
                    amOrPM = "AM";
                }
                else if (hour > 12)
                {
                    hour -= 12;
                    amOrPM = "PM";
                }
                else
                {
                    amOrPM = "AM";
                }
                formattedScheduledTime = hour.ToString() + ":" + minute.ToString("00") + " " + amOrPM;
            }
            return formattedScheduledTime;
        }

        /// <summary>
        /// Returns the backup retention in a human readable form as defined in the BackupRetention enum
        /// </summary>
        /// <param name="taskObject">the task object for which to retrieve the backup retention</param>
        /// <returns>empty string if passed in task is null or value not found</returns>
        internal static string GetFormattedBackupRetentionForTask(TaskObject taskObject)
        {
            string formattedBackupRetention = string.Empty;
            if (taskObject != null)
            {
                try
                {
                    // A MaxBackups value outside the enum has no Description, so the lookup throws
                    // and an empty string is returned after logging.
                    BackupRetention retentionType = (BackupRetention)taskObject.MaxBackups;
                    formattedBackupRetention = (Attribute.GetCustomAttribute(retentionType.GetType().GetField(retentionType.ToString()), typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute).Description;
                }
                catch (Exception exceptionSystem)
                {
                    Log.Exception(exceptionSystem);
                }
            }
            return formattedBackupRetention;
        }

        /// <summary>
        /// Returns a combination of days of the week schedule logic from the "scheduleTime" variable
        /// Example: 8 AM or earlier runs Tuesday through Saturday, later hours run Monday through Friday
        /// </summary>
        /// <param name="scheduledTime">the time the job should be scheduled for. This matters here because certain hours may only run on certain days.</param>
        /// <returns>the days of the week as an int</returns>
        private static int SetDaysOfWeek(TimeSpan scheduledTime)
        {
            int intDaysOfWeek = 0;
            int intStart = 0;
            int intEnd = 0;

            // Hours up to and including 8 run Tuesday to Saturday, later hours Monday to Friday.
            if (scheduledTime.Hours <= 8)
            {
                intStart = 2; //Tuesday
                intEnd = 6; //Saturday
            }
            else
            {
                intStart = 1; //Monday
                intEnd = 5; //Friday
            }

            // Bit i stands for day i, with Sunday as bit 0; Monday to Friday gives 2+4+8+16+32 =
            // 62 and Tuesday to Saturday gives 124.
            int intMask = 1;
            for (int intI = 0; intI <= 6; intI++)
            {
                if (intI > 0)
                    intMask *= 2;

                if ((intI >= intStart) && (intI <= intEnd))
                    intDaysOfWeek = (intDaysOfWeek | intMask);
            }

            return intDaysOfWeek;
        }

        #endregion Methods
    }
}
