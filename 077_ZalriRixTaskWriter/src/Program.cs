/*
 * Creates, replaces, deletes and lists Windows scheduled tasks for the ZalriRix programs from a
 * command line, and writes its results to text files for the calling program to read. Main picks a
 * mode from the argument count and a scheduler version from the OS version. Each read, save or
 * delete then goes through one of two paths: the Task Scheduler 1.0 path uses the MSTask COM
 * interfaces, and the 2.0 path uses the TaskScheduler interfaces. A read builds one string of
 * tab-separated records, each ended by '\r', with the trigger columns in the same order on both
 * paths; WriteTaskList then splits that string into a file. Main sets three static fields that
 * carry the OS version, the scheduler version and the legacy-conversion flag into the helpers, so
 * it must set them before any helper runs.
 */
using ZalriRix.PathUtilities;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using ZalriRix.StringUtilities;

namespace ZalriRix.TaskWriter
{
    internal class Program
    {
        #region Private Enumerations


        /// <summary>
        /// Version1 selects the MSTask interfaces of Task Scheduler 1.0, and Version2 selects the
        /// TaskScheduler interfaces of 2.0.
        /// </summary>
        private enum SchedulerVersion
        {
            Version1,
            Version2
        }


        #endregion

        #region Private Static Fields


        /// <summary>
        /// Holds major.minor as a number and is set at the start of Main;
        /// SaveTaskToSchedulerVersion2 compares it with 6.0 to choose the compatibility level.
        /// </summary>
        private static double _osVerNumber;
        /// <summary>
        /// Set only in read mode, when ConvertingFromLegacy is given. It adds the legacy fields to
        /// each record and the account column to the trigger data.
        /// </summary>
        static bool _convertingFromLegacy = false;
        /// <summary>
        /// Chosen in Main from _osVerNumber, and every read, save and delete helper branches on it.
        /// </summary>
        private static Program.SchedulerVersion _schedulerVersion;


        public static Guid CLSID_ITaskScheduler = new Guid("148BD52A-A2AB-11CE-B11F-00AA00530503");
        public static Guid CLSID_ITask = new Guid("148BD52A-A2AB-11CE-B11F-00AA00530503");


        #endregion

        #region Internal Static Methods


        /// <summary>
        /// Creates the 1.0 scheduler COM object from its class id. The as cast yields null rather
        /// than throwing when the object does not expose ITaskScheduler.
        /// </summary>
        public static MSTask.ITaskScheduler CreateTaskScheduler()
        {
            Type type = Type.GetTypeFromCLSID(CLSID_ITaskScheduler, true);

            return Activator.CreateInstance(type) as MSTask.ITaskScheduler;
        }


        /// <summary>
        /// Follows the same steps with CLSID_ITask and casts the result to ITask.
        /// </summary>
        public static MSTask.ITask CreateTask()
        {
            Type type = Type.GetTypeFromCLSID(CLSID_ITask, true);

            return Activator.CreateInstance(type) as MSTask.ITask;
        }


        /// <summary>
        /// Returns an empty trigger structure whose cbTriggerSize holds its marshaled size, which
        /// the 1.0 trigger structure must carry before SetTrigger accepts it.
        /// </summary>
        public static MSTask.TASK_TRIGGER CreateTrigger()
        {
            MSTask.TASK_TRIGGER rample;

            rample = new MSTask.TASK_TRIGGER();
            rample.cbTriggerSize = (UInt16)Marshal.SizeOf(rample);

            return rample;
        }


        #endregion

        #region Private Static Methods


        /// <summary>
        /// STAThread puts the main thread in a single-threaded COM apartment before any COM object
        /// is created. Main returns nothing: a failed save reports its HRESULT through
        /// Environment.ExitCode, and every other outcome leaves the exit code at 0 unless an
        /// exception escapes.
        /// </summary>
        [STAThread]
        private static void Main(string[] Args)
        {
            string strGUID = string.Empty;
            string strCmdArgBadChars = Convert.ToString(Convert.ToChar(165));
            string strCmdArgBadSlashSlash = Convert.ToString(Convert.ToChar(163));
            string strCommand = string.Empty;
            string strComment = string.Empty;
            string strPath = string.Empty;
            string strProgramPath = string.Empty;
            string strTask = string.Empty;
            string strExecuteProgram = string.Empty;
            string windowsUserID = string.Empty;
            string windowsPassword = string.Empty;
            string tasks;
            int lngErrorCode;
            string taskList;
            bool makeNewTask = false;
            Version osVersion = Environment.OSVersion.Version;

            // Major and minor are joined as text and parsed with the invariant culture, so '.' is
            // the decimal point whatever the machine's locale. Major 6 and minor 1 give 6.1; major
            // 10 and minor 0 give 10.0.
            _osVerNumber = Convert.ToDouble(osVersion.Major.ToString() + "." + osVersion.Minor.ToString(), System.Globalization.CultureInfo.InvariantCulture);

            // Versions below 6.0 use the 1.0 interfaces, and 6.0 and above use 2.0. _osVerNumber
            // is kept as well, because SaveTaskToSchedulerVersion2 tells 6.0 apart from later
            // versions.
            if (_osVerNumber < 6.0)
            {
                _schedulerVersion = SchedulerVersion.Version1;
            }
            else
            {
                _schedulerVersion = SchedulerVersion.Version2;
            }

            // The number of arguments picks the mode. One argument means delete. Eight to eleven
            // mean read the task list for re-edit (the SQL-era callers add /IsSageCloud). Any other
            // count is treated as a save request.
            switch (Args.Length)
            {
                case 1:
                    // Task delete request ... multiple GUIDs ...
                    DeleteTasks(Args[0]);

                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                    // Attempting to load an old task for re-edit ...
                    Arguments newCommandLine;
                    newCommandLine = new Arguments(Args);

                    // Read mode needs all four keys; if any one is missing, the branch does
                    // nothing and the process ends.
                    if (newCommandLine["GUID"] != null && newCommandLine["Command"] != null && newCommandLine["Path"] != null && newCommandLine["ExecuteProgram"] != null)
                    {
                        strGUID = string.Empty;
                        strPath = string.Empty;
                        strProgramPath = string.Empty;

                        strGUID = newCommandLine["GUID"].ToString();
                        strCommand = newCommandLine["Command"].ToString();

                        // Setting the flag here makes ReadTasks and both GetTriggerDataForTask
                        // overloads add their legacy columns. Only this mode sets it, so the list
                        // that save mode writes never has them.
                        if (newCommandLine.ContainsParameter("ConvertingFromLegacy"))
                        {
                            _convertingFromLegacy = true;
                        }

                        // Characters with codes 165 and 163 in the value are rewritten as '/' and
                        // '\' respectively. Every text argument in both modes goes through the
                        // same two replacements.
                        strPath = newCommandLine["Path"].ToString();
                        strPath = strPath.Replace(strCmdArgBadChars, "/");
                        strPath = strPath.Replace(strCmdArgBadSlashSlash, "\\");
                        strExecuteProgram = newCommandLine["ExecuteProgram"].ToString();

                        // The path is only tested for being non-empty; the list itself is selected
                        // by ExecuteProgram, not by path.
                        if (strPath.Length > 0)
                        {
                            tasks = string.Empty;
                            tasks = ReadTasks(strExecuteProgram);

                            // An empty result writes no file, so any list file left from an
                            // earlier run stays in place.
                            if (tasks.Length > 0)
                            {
                                WriteTaskList(strExecuteProgram, tasks);
                            }
                        }
                    }
                    break;
                default:
                    Arguments newSaveCommandLine;

                    newSaveCommandLine = new Arguments(Args);

                    // IsValidCommandLine checks only that each key is present. A numeric key
                    // holding non-numeric text still throws FormatException from Convert.ToInt32
                    // below.
                    if (IsValidCommandLine(newSaveCommandLine) == true)
                    {
                        strGUID = newSaveCommandLine["GUID"].ToString();
                        strPath = newSaveCommandLine["Path"].ToString();
                        strPath = strPath.Replace(strCmdArgBadChars, "/");
                        strPath = strPath.Replace(strCmdArgBadSlashSlash, "\\");
                        strExecuteProgram = newSaveCommandLine["ExecuteProgram"].ToString();

                        // A GUID of NONE, in any case, asks for a new task. A fresh name is made
                        // and checked against GetGuidList, and makeNewTask later routes the result
                        // to WriteNewTaskGuid.
                        if (strGUID.ToUpper() == "NONE")
                        {
                            string guidsList;
                            GuidBuilder builder;

                            makeNewTask = true;
                            guidsList = string.Empty;
                            guidsList = GetGuidList();
                            builder = new GuidBuilder();
                            strGUID = builder.GetGUID();

                            // The list holds names that are each followed by a tab, so searching
                            // for the GUID plus a tab finds any listed name that ends with it. On
                            // a hit, new GUIDs are drawn until one is absent.
                            if (guidsList.IndexOf(strGUID + "\t") > -1)
                            {
                                strGUID = builder.GetGUID();

                                do
                                {
                                    strGUID = builder.GetGUID();
                                }
                                while (guidsList.IndexOf(strGUID + "\t") > -1);
                            }
                        }
                        else
                        {
                            // An existing task is deleted before it is replaced, so the save below
                            // registers a new task under the same name. DeleteTasks ignores a
                            // value of 30 characters or fewer.
                            DeleteTasks(strGUID);
                        }

                        strComment = newSaveCommandLine["Comment"].ToString();
                        strComment = strComment.Replace(strCmdArgBadChars, "/");
                        strComment = strComment.Replace(strCmdArgBadSlashSlash, "\\");

                        strTask = newSaveCommandLine["Task"].ToString();
                        strTask = strTask.Replace(strCmdArgBadChars, "/");
                        strTask = strTask.Replace(strCmdArgBadSlashSlash, "\\");

                        windowsUserID = newSaveCommandLine["UserID"].ToString();
                        windowsUserID = windowsUserID.Replace(strCmdArgBadChars, "/");
                        windowsUserID = windowsUserID.Replace(strCmdArgBadSlashSlash, "\\");

                        windowsPassword = newSaveCommandLine["Password"].ToString();
                        // A caller that keeps the account's password off the command line sends
                        // it on standard input instead, where it is read as the /Password value.
                        if (newSaveCommandLine.ContainsParameter("PasswordOnInput"))
                        {
                            windowsPassword = new System.IO.StreamReader(Console.OpenStandardInput(), Encoding.UTF8).ReadToEnd();
                        }
                        // These replacements also run after the standard-input read, so a password
                        // sent that way is rewritten just like one given on the command line.
                        windowsPassword = windowsPassword.Replace(strCmdArgBadChars, "/");
                        windowsPassword = windowsPassword.Replace(strCmdArgBadSlashSlash, "\\");

                        lngErrorCode = 0;

                        // Both save methods take the same 22 arguments in the same order; only the
                        // scheduler interface behind them differs.
                        if (_schedulerVersion == SchedulerVersion.Version1)
                        {
                            lngErrorCode = SaveTaskToSchedulerVersion1(strGUID, Convert.ToInt32(newSaveCommandLine["StartDay"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["StartMonth"].ToString()), Convert.ToInt32(newSaveCommandLine["StartYear"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["EndDay"].ToString()), Convert.ToInt32(newSaveCommandLine["EndMonth"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["EndYear"].ToString()), Convert.ToInt32(newSaveCommandLine["Hour"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["Minute"].ToString()), Convert.ToInt32(newSaveCommandLine["Trigger"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["Weeks"].ToString()), Convert.ToInt32(newSaveCommandLine["DaysOfWeek"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["Days"].ToString()), Convert.ToInt32(newSaveCommandLine["Months"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["WhichWeek"].ToString()), Convert.ToInt32(newSaveCommandLine["Flags"].ToString()),
                                                        strComment, strPath, strTask, strExecuteProgram, windowsUserID, windowsPassword);
                        }
                        else
                        {
                            lngErrorCode = SaveTaskToSchedulerVersion2(strGUID, Convert.ToInt32(newSaveCommandLine["StartDay"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["StartMonth"].ToString()), Convert.ToInt32(newSaveCommandLine["StartYear"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["EndDay"].ToString()), Convert.ToInt32(newSaveCommandLine["EndMonth"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["EndYear"].ToString()), Convert.ToInt32(newSaveCommandLine["Hour"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["Minute"].ToString()), Convert.ToInt32(newSaveCommandLine["Trigger"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["Weeks"].ToString()), Convert.ToInt32(newSaveCommandLine["DaysOfWeek"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["Days"].ToString()), Convert.ToInt32(newSaveCommandLine["Months"].ToString()),
                                                        Convert.ToInt32(newSaveCommandLine["WhichWeek"].ToString()), Convert.ToInt32(newSaveCommandLine["Flags"].ToString()),
                                                        strComment, strPath, strTask, strExecuteProgram, windowsUserID, windowsPassword);
                        }

                        // Follow-up files are written only after a successful save, and only when
                        // Path is non-empty.
                        if (lngErrorCode == 0)
                        {
                            if (strPath.Length > 0)
                            {
                                // A new task reports its GUID through a temp file. A replaced task
                                // for zalririx.sara.exe gets its whole task list rewritten
                                // instead.
                                if (makeNewTask == true)
                                {
                                    WriteNewTaskGuid(strExecuteProgram, strGUID);
                                }
                                else if (strExecuteProgram.ToLower() == "zalririx.sara.exe")
                                {
                                    taskList = string.Empty;
                                    taskList = ReadTasks(strExecuteProgram);

                                    if (taskList.Length > 0)
                                    {
                                        WriteTaskList(strExecuteProgram, taskList);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A failing HRESULT is negative as an int, and the exit code carries
                            // it unchanged for the caller to inspect.
                            Environment.ExitCode = lngErrorCode;
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Returns the name of every task whose program path contains \zalririx.sara.exe or
        /// \zalririx.saam.exe, each name followed by a tab. For example: "guidA\tguidB\t". Tasks
        /// that cannot be activated are skipped.
        /// </summary>
        private static string GetGuidList()
        {
            string tasks = string.Empty;
            MSTask.ITaskScheduler taskScheduler;
            object workItemsObject;
            MSTask.IEnumWorkItems workItems;
            IntPtr taskItemsBuffer;
            string taskItemStr;
            uint workItemsFetched = 0;
            object taskActivator;
            MSTask.ITask task;
            string testApplication;

            taskScheduler = Program.CreateTaskScheduler();
            taskScheduler.Enum(out workItemsObject);
            workItems = (MSTask.IEnumWorkItems)workItemsObject;

            // Next fetches one name at a time. The loop ends when Next returns anything other than
            // 0 (S_OK) or fetches no item.
            while (workItems.Next(1, out taskItemsBuffer, out workItemsFetched) == 0 && workItemsFetched == 1)
            {
                // The buffer points to an array of string pointers. With one item requested, the
                // first pointer is the only one, and it is read as a UTF-16 string.
                IntPtr currentItemPtr = System.Runtime.InteropServices.Marshal.ReadIntPtr(taskItemsBuffer);
                string currentItem = System.Runtime.InteropServices.Marshal.PtrToStringUni(currentItemPtr);

                if (currentItem.ToUpper().EndsWith(".JOB"))
                {
                    // Only a trailing .JOB, in any case, is cut off. 'abc.job' gives 'abc', while
                    // a name such as 'a.b' is kept whole; ReadTasksVersion1, by contrast, cuts at
                    // the first dot.
                    taskItemStr = currentItem.Substring(0, Math.Min(currentItem.Length, currentItem.Length - 4));
                }
                else
                {
                    taskItemStr = currentItem;
                }

                // A task that cannot be activated is skipped, so one unreadable job does not stop
                // the list.
                try
                {
                    taskScheduler.Activate(taskItemStr, ref MSTask.IID_ITask, out taskActivator);
                }
                catch
                {
                    continue;
                }

                task = (MSTask.ITask)taskActivator;
                testApplication = string.Empty;

                task.GetApplicationName(out testApplication);

                // The match ignores case and needs a backslash before the file name, so an
                // application path with no folder part is not listed.
                if (testApplication.ToLower().Contains("\\zalririx.sara.exe") || testApplication.ToLower().Contains("\\zalririx.saam.exe"))
                {
                    tasks = tasks + taskItemStr + "\t";
                }
            }

            return tasks;
        }


        /// <summary>
        /// Dispatches on the scheduler version set in Main. Both paths return records of the form
        /// name, optional extra fields, then trigger data, each ended by '\r'; the result is an
        /// empty string when no task runs executableName.
        /// </summary>
        private static string ReadTasks(string executableName)
        {
            string tasks = string.Empty;

            if (_schedulerVersion == SchedulerVersion.Version1)
            {
                tasks = ReadTasksVersion1(executableName);
            }
            else
            {
                tasks = ReadTasksVersion2(executableName);
            }

            return tasks;
        }


        /// <summary>
        /// Walks every work item through the 1.0 enumerator and builds one record for each task
        /// whose application path contains a backslash followed by executableName, ignoring case.
        /// </summary>
        private static string ReadTasksVersion1(string executableName)
        {
            StringBuilder tasks = new StringBuilder();
            MSTask.ITaskScheduler taskScheduler;
            object workItemsObject;
            MSTask.IEnumWorkItems workItems;
            IntPtr taskItemsBuffer;
            string taskItemStr;
            uint workItemsFetched = 0;
            object taskActivator;
            MSTask.ITask task;
            string testApplication;

            tasks.Append(string.Empty);

            taskScheduler = CreateTaskScheduler();
            taskScheduler.Enum(out workItemsObject);
            workItems = (MSTask.IEnumWorkItems)workItemsObject;

            while (workItems.Next(1, out taskItemsBuffer, out workItemsFetched) == 0 && workItemsFetched == 1)
            {
                IntPtr currentItemPtr = System.Runtime.InteropServices.Marshal.ReadIntPtr(taskItemsBuffer);
                String currentItem = System.Runtime.InteropServices.Marshal.PtrToStringUni(currentItemPtr);

                // The name is cut at its first dot, so 'abc.job' becomes 'abc'; a name with more
                // dots loses everything after the first.
                if (currentItem.IndexOf('.') >= 0)
                {
                    taskItemStr = currentItem.Substring(0, Math.Min(currentItem.Length, currentItem.IndexOf('.')));
                }
                else
                {
                    taskItemStr = currentItem;
                }

                // The cut name is what Activate receives, and it is also what the record begins
                // with.
                taskScheduler.Activate(taskItemStr, ref MSTask.IID_ITask, out taskActivator);
                task = (MSTask.ITask)taskActivator;
                testApplication = string.Empty;

                task.GetApplicationName(out testApplication);

                if (testApplication.ToLower().Contains("\\" + executableName.ToLower()))
                {
                    tasks.Append(taskItemStr + "\t");
                    string sadmbParameters;
                    task.GetParameters(out sadmbParameters);
                    // For SADMB this adds three fields after the name; for any other program it
                    // adds nothing, so the column count differs by program.
                    AppendMaintenanceTaskFields(executableName, sadmbParameters, tasks);

                    // The legacy fields come after the SADMB fields and before the trigger data.
                    if (_convertingFromLegacy)
                    {
                        string rawParameters = string.Empty;
                        string decryptedParameters = string.Empty;
                        string newPath = string.Empty;
                        string newParameters = string.Empty;
                        string newDescription = string.Empty;
                        string newUserId = string.Empty;

                        task.GetParameters(out rawParameters);
                        ZalriRix.StringUtilities.RSA.RSADecrypt(rawParameters, "LEGACY_KEY_PLACEHOLDER", ref decryptedParameters);
                        // The first character of the decrypted text is dropped before the text is
                        // split.
                        decryptedParameters = decryptedParameters.Substring(1);

                        // Four successive Str_Nxt_Str calls on the tab delimiter take the fields
                        // stored as path, parameters, description and user id, and each is
                        // appended with its own tab.
                        newPath = MBString.Str_Nxt_Str(1, ref decryptedParameters, "\t");
                        newParameters = MBString.Str_Nxt_Str(1, ref decryptedParameters, "\t");
                        newDescription = MBString.Str_Nxt_Str(1, ref decryptedParameters, "\t");
                        newUserId = MBString.Str_Nxt_Str(1, ref decryptedParameters, "\t");

                        tasks.Append(newPath + "\t");
                        tasks.Append(newParameters + "\t");
                        tasks.Append(newDescription + "\t");
                        tasks.Append(newUserId + "\t");
                    }

                    // The trigger columns follow. The last of them, the task comment, gets no tab,
                    // and the '\r' appended next ends the record.
                    GetTriggerDataForTask(task, ref tasks);
                    tasks.Append("\r");
                }
            }

            return tasks.ToString();
        }


        /// <summary>
        /// Uses the same record layout as ReadTasksVersion1 but reads through the 2.0 API, matching
        /// on each exec action's path instead of the application name.
        /// </summary>
        private static string ReadTasksVersion2(string executableName)
        {
            StringBuilder tasks = new StringBuilder();

            tasks.Append(string.Empty);

            TaskScheduler.TaskSchedulerClass taskScheduler = new TaskScheduler.TaskSchedulerClass();

            // Four nulls connect to the local machine as the current user.
            taskScheduler.Connect(null, null, null, null);
            // Only tasks directly in the root folder are read; tasks in subfolders are never seen.
            TaskScheduler.ITaskFolder folder = taskScheduler.GetFolder(@"\");
            TaskScheduler.IRegisteredTaskCollection items = folder.GetTasks(0);

            if (items != null)
            {
                foreach (TaskScheduler.IRegisteredTask item in items)
                {
                    TaskScheduler.IActionCollection itemActions = item.Definition.Actions;

                    // Every exec action is checked, so a task with two matching actions produces
                    // two records with the same name.
                    foreach (TaskScheduler.IAction action in itemActions)
                    {
                        if (action.Type == TaskScheduler._TASK_ACTION_TYPE.TASK_ACTION_EXEC)
                        {
                            TaskScheduler.IExecAction execAction = (TaskScheduler.IExecAction)action;

                            if (execAction.Path.ToLower().Contains("\\" + executableName.ToLower()))
                            {
                                tasks.Append(item.Name + "\t");
                                // The action's Arguments take the place of the 1.0 parameters, and
                                // the legacy fields are decrypted from them as well.
                                AppendMaintenanceTaskFields(executableName, execAction.Arguments, tasks);

                                if (_convertingFromLegacy)
                                {
                                    string rawParameters = execAction.Arguments;
                                    string decryptedParameters = string.Empty;
                                    string newPath = string.Empty;
                                    string newParameters = string.Empty;
                                    string newDescription = string.Empty;
                                    string newUserId = string.Empty;

                                    RSA.RSADecrypt(rawParameters, "LEGACY_KEY_PLACEHOLDER", ref decryptedParameters);
                                    decryptedParameters = decryptedParameters.Substring(1);

                                    newPath = MBString.Str_Nxt_Str(1, ref decryptedParameters, "\t");
                                    newParameters = MBString.Str_Nxt_Str(1, ref decryptedParameters, "\t");
                                    newDescription = MBString.Str_Nxt_Str(1, ref decryptedParameters, "\t");
                                    newUserId = MBString.Str_Nxt_Str(1, ref decryptedParameters, "\t");

                                    tasks.Append(newPath + "\t");
                                    tasks.Append(newParameters + "\t");
                                    tasks.Append(newDescription + "\t");
                                    tasks.Append(newUserId + "\t");
                                }

                                // The registered-task overload reads the first trigger of the
                                // definition, whichever action matched.
                                GetTriggerDataForTask(item, ref tasks);
                                tasks.Append("\r");
                            }
                        }
                    }
                }

                items = null;
            }

            folder = null;
            taskScheduler = null;

            return tasks.ToString();
        }


        /// <summary>
        /// Database Administration reads a nightly maintenance task (SADMB) as its server, database
        /// and backup count after the name: the SERVER=, DATABASE= and MAX_BACKUPS= values of the
        /// task's arguments, each followed by a tab. Other programs' records are left as they are.
        /// </summary>
        private static void AppendMaintenanceTaskFields(string executableName, string arguments, StringBuilder tasks)
        {
            // GetBasicProgramName strips the known prefix, so both 'zalririx.SADMB.exe' and the
            // SQL-era name reach this comparison as SADMB.
            if (GetBasicProgramName(executableName).ToUpper() != "SADMB")
            {
                return;
            }

            // The three keys are written in this order, one field each, even when a key is absent.
            foreach (string key in new[] { "SERVER=", "DATABASE=", "MAX_BACKUPS=" })
            {
                string value = string.Empty;

                // Arguments are split on single spaces, so a value that contains a space is cut
                // there; null arguments count as empty.
                foreach (string argument in (arguments ?? string.Empty).Split(' '))
                {
                    // Each matching argument overwrites value, so a repeated key keeps its last
                    // value, and the prefix match ignores case. For example, 'server=s1
                    // DATABASE=db' gives 's1', 'db' and an empty backup count.
                    if (argument.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                    {
                        value = argument.Substring(key.Length);
                    }
                }

                tasks.Append(value + "\t");
            }
        }


        /// <summary>
        /// The boundary helpers read fixed positions of a 'yyyy-MM-ddTHH:mm:ss' string: the year at
        /// 0 for four characters, then the month at 5, day at 8, hour at 11 and minute at 14, each
        /// two long. A boundary written by SaveTaskToSchedulerVersion2 has this shape only while
        /// the year has four digits, and a shorter string throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetYearFromTriggerBoundary(string boundary)
        {
            return boundary.Substring(0, 4);
        }


        private static string GetMonthFromTriggerBoundary(string boundary)
        {
            return boundary.Substring(5, 2);
        }


        private static string GetDayFromTriggerBoundary(string boundary)
        {
            return boundary.Substring(8, 2);
        }


        private static string GetHourFromTriggerBoundary(string boundary)
        {
            return boundary.Substring(11, 2);
        }


        private static string GetMinuteFromTriggerBoundary(string boundary)
        {
            return boundary.Substring(14, 2);
        }


        /// <summary>
        /// Builds a 1.0 work item named strGUID with one trigger and writes it to disk through
        /// IPersistFile. It returns 0, or the HRESULT of a failed save; only the Save call is
        /// turned into a return value, and errors from the earlier calls are not.
        /// </summary>
        private static int SaveTaskToSchedulerVersion1(string strGUID, int intStartDay, int intStartMonth, int intStartYear,
                                                       int intEndDay, int intEndMonth, int intEndYear, int intHr, int intMin,
                                                       int lngTriggerType, int intWeeksInterval, int intDaysOfTheWeek, int lngDays,
                                                       int intMonths, int intWhichWeek, int intFlags, string strComment,
                                                       string programPath, string encryptedTask, string executableName, string windowsUserID,
                                                       string windowsPassword)
        {
            MSTask.ITaskScheduler taskScheduler;
            object taskObject;
            MSTask.ITask task;
            MSTask.TASK_TRIGGER taskTrigger;
            MSTask.TRIGGER_TYPE_UNION taskTriggerTypes;
            ushort triggerNumber;
            object triggerObject;
            MSTask.ITaskTrigger taskTriggerInterface;
            int error;
            System.Runtime.InteropServices.ComTypes.IPersistFile persistTask;


            taskScheduler = CreateTaskScheduler();
            // The work item exists in memory only; nothing is on disk until persistTask.Save
            // below.
            taskScheduler.NewWorkItem(strGUID, ref MSTask.CLSID_ITask, ref MSTask.IID_ITask, out taskObject);

            task = (MSTask.ITask)taskObject;

            // programPath is joined to executableName as given, so it must end with its own
            // separator.
            task.SetApplicationName(programPath + executableName);
            task.SetWorkingDirectory(programPath);
            task.SetFlags(2);
            task.SetPriority(32);
            task.SetParameters(encryptedTask);
            task.SetAccountInformation(windowsUserID, windowsPassword);

            // Maximum running time: 2 hours ....
            task.SetMaxRunTime(2 * 60 * 60 * 1000);
            task.SetComment(strComment);

            taskTrigger = CreateTrigger();
            taskTrigger.wBeginYear = (UInt16)intStartYear;
            taskTrigger.wBeginMonth = (UInt16)intStartMonth;
            taskTrigger.wBeginDay = (UInt16)intStartDay;
            taskTrigger.wStartHour = (UInt16)intHr;
            taskTrigger.wStartMinute = (UInt16)intMin;
            // rgFlags and the trigger type come straight from the integer arguments, with no range
            // check.
            taskTrigger.rgFlags = (UInt32)intFlags;
            taskTrigger.TriggerType = (MSTask._TASK_TRIGGER_TYPE)lngTriggerType;

            // An end date is set only when EndYear is positive and the trigger code is above zero;
            // otherwise the end fields keep their zero default.
            if (intEndYear > 0 && lngTriggerType > 0)
            {
                taskTrigger.wEndMonth = (UInt16)intEndMonth;
                taskTrigger.wEndDay = (UInt16)intEndDay;
                taskTrigger.wEndYear = (UInt16)intEndYear;
            }

            // Only the union member for the chosen trigger type is filled. Any other code,
            // including a one-time trigger, leaves the union all zero.
            taskTriggerTypes = new MSTask.TRIGGER_TYPE_UNION();

            switch (lngTriggerType)
            {
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY:
                    // Daily triggers always repeat every day here; no interval argument applies to
                    // them.
                    taskTriggerTypes.Daily.DaysInterval = 1;
                    break;
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY:
                    taskTriggerTypes.Weekly.WeeksInterval = (UInt16)intWeeksInterval;
                    taskTriggerTypes.Weekly.rgfDaysOfTheWeek = (UInt16)intDaysOfTheWeek;
                    break;
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDATE:
                    taskTriggerTypes.MonthlyDate.rgfDays = (UInt32)lngDays;
                    taskTriggerTypes.MonthlyDate.rgfMonths = (UInt16)intMonths;
                    break;
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDOW:
                    taskTriggerTypes.MonthlyDOW.rgfDaysOfTheWeek = (UInt16)intDaysOfTheWeek;
                    // wWhichWeek is stored as passed, with no mapping, whereas the 2.0 path maps
                    // it through SetWhichWeekForMonthlyDOWTrigger.
                    taskTriggerTypes.MonthlyDOW.wWhichWeek = (UInt16)intWhichWeek;
                    taskTriggerTypes.MonthlyDOW.rgfMonths = (UInt16)intMonths;
                    break;
            }

            // The union is a struct that is copied into taskTrigger, so it must be filled before
            // this assignment.
            taskTrigger.Type = taskTriggerTypes;

            // CreateTrigger on the task adds an empty trigger and returns its index; the filled
            // structure is applied through that trigger's interface.
            task.CreateTrigger(out triggerNumber, out triggerObject);
            taskTriggerInterface = (MSTask.ITaskTrigger)triggerObject;
            taskTriggerInterface.SetTrigger(ref taskTrigger);

            error = 0;

            // The task object also implements IPersistFile. Save with a null name writes to the
            // file the work item was created for, and true keeps that file as the current one.
            persistTask = (IPersistFile)task;

            // An exception from Save is turned into its HRESULT, which the method returns in place
            // of the 0 set above.
            try
            {
                persistTask.Save(null, true);
            }
            catch (Exception exception)
            {
                error = Marshal.GetHRForException(exception);
            }

            persistTask = null;
            taskTriggerInterface = null;
            task = null;
            taskScheduler = null;

            return error;
        }


        // The monthlyDOW rule is handled a little bit differently in version 2.0 than in version 1.0 of the Task Scheduler
        // - the SMB sets the monthlyDOW rule as one that runs on one week of the month (like, the first Monday of the month)
        // - in version 1.0, the SMB was occasionally testing the MonthlyDOW rule after the task was saved using the rgfMonths setting in the trigger structure
        // from: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/taskschd/taskschd/task_scheduler_schema.asp
        /* From: http://www.primalscript.com/powershell/library/scripts/2005/687

        WeeksOfMonth                WhichWeek
        0                           can only be the last week of month, which would be: RunOnLastWeekOfMonth = true;	
        1                           can only be the 1st week of the month, which would be WhichWeek = 1   and MonthlyDOWTrigger.WeeksOfMonth=1
        2                           can only be the 2nd week of the month, which would be WhichWeek = 2   and MonthlyDOWTrigger.WeeksOfMonth=2
        4                           can only be the 3rd week of the month, which would be WhichWeek = 3   and MonthlyDOWTrigger.WeeksOfMonth=3
        8                           can only be the 4th week of the month, which would be WhichWeek = 4   and MonthlyDOWTrigger.WeeksOfMonth=4
        */


        private static int SaveTaskToSchedulerVersion2(string strGUID, int intStartDay, int intStartMonth, int intStartYear,
                                                       int intEndDay, int intEndMonth, int intEndYear, int intHr, int intMin,
                                                       int lngTriggerType, int intWeeksInterval, int intDaysOfTheWeek, int lngDays,
                                                       int intMonths, int intWhichWeek, int intFlags, string strComment,
                                                       string programPath, string encryptedTask, string executableName, string windowsUserID,
                                                       string windowsPassword)
        {
            // Builds a 2.0 task definition with one exec action and one trigger, then registers it
            // in the root folder under strGUID. It returns 0 or the COMException error code; other
            // exception types are not caught.
            TaskScheduler.TaskSchedulerClass taskScheduler;
            TaskScheduler.ITaskDefinition newTask;
            TaskScheduler.ITaskFolder folder;
            TaskScheduler._TASK_LOGON_TYPE logonType;
            TaskScheduler.IExecAction action;
            TaskScheduler.ITimeTrigger timeTrigger;
            TaskScheduler.IDailyTrigger dailyTrigger;
            TaskScheduler.IWeeklyTrigger weeklyTrigger;
            TaskScheduler.IMonthlyTrigger monthlyTrigger;
            TaskScheduler.IMonthlyDOWTrigger monthlyDOWTrigger;
            string startBoundary;
            string endBoundary;
            int error;

            taskScheduler = new TaskScheduler.TaskSchedulerClass();
            taskScheduler.Connect(null, null, null, null);

            // NewTask(0) returns an empty definition, and nothing exists in the scheduler until
            // RegisterTaskDefinition runs.
            newTask = taskScheduler.NewTask(0);

            // Exactly 6.0 gets the V2 compatibility level, and any higher version gets V2_1.
            if (_osVerNumber == 6.0)
            {
                newTask.Settings.Compatibility = TaskScheduler._TASK_COMPATIBILITY.TASK_COMPATIBILITY_V2;
            }
            else
            {
                newTask.Settings.Compatibility = TaskScheduler._TASK_COMPATIBILITY.TASK_COMPATIBILITY_V2_1;
            }

            // Author holds the Windows user id. When _convertingFromLegacy is set, the 2.0
            // GetTriggerDataForTask overload reads it back as the account column.
            newTask.RegistrationInfo.Author = windowsUserID;
            newTask.RegistrationInfo.Description = strComment;
            newTask.Settings.Priority = 6;
            newTask.Settings.IdleSettings.StopOnIdleEnd = false;
            newTask.Settings.DisallowStartIfOnBatteries = false;
            newTask.Settings.StopIfGoingOnBatteries = false;
            // PT2H is an ISO 8601 duration that matches the 7,200,000-millisecond limit on the 1.0
            // path.
            newTask.Settings.ExecutionTimeLimit = "PT2H"; // 2 hours
            newTask.Principal.RunLevel = TaskScheduler._TASK_RUNLEVEL.TASK_RUNLEVEL_HIGHEST;

            // The exec action carries the same program path, working directory and argument string
            // that the 1.0 path stores as application name, working directory and parameters.
            action = (TaskScheduler.IExecAction)newTask.Actions.Create(TaskScheduler._TASK_ACTION_TYPE.TASK_ACTION_EXEC);
            action.Path = programPath + executableName;
            action.WorkingDirectory = programPath;
            action.Arguments = encryptedTask;

            string startMonth = intStartMonth.ToString("00");
            string startDay = intStartDay.ToString("00");
            string startHour = intHr.ToString("00");
            string startMinute = intMin.ToString("00");


            // The year is written without padding and the other parts are padded to two digits, so
            // hour 9 and minute 5 give 'T09:05:00'. The boundary helpers rely on a four-digit year
            // to find the later fields.
            startBoundary = intStartYear.ToString() + "-" + startMonth + "-" + startDay + "T" + startHour + ":" + startMinute + ":00";
            endBoundary = string.Empty;


            // The end time is fixed at 23:59:59 of the end day, so the task can still run on that
            // day.
            if (intEndYear > 0 && lngTriggerType > 0)
            {
                string endMonth = intEndMonth.ToString("00");
                string endDay = intEndDay.ToString("00");

                endBoundary = intEndYear.ToString() + "-" + endMonth + "-" + endDay + "T23:59:59";
                // PT0S deletes the task as soon as it expires; it is set only together with an end
                // boundary.
                newTask.Settings.DeleteExpiredTaskAfter = "PT0S";
            }


            // The trigger codes use the 1.0 enum values, so the caller passes the same Trigger
            // number for either scheduler. Any other code adds no trigger at all.
            switch (lngTriggerType)
            {
                // A one-time trigger gets no end boundary, even when one was built.
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_ONCE:
                    timeTrigger = (TaskScheduler.ITimeTrigger)newTask.Triggers.Create(TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME);
                    timeTrigger.StartBoundary = startBoundary;

                    break;
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY:
                    dailyTrigger = (TaskScheduler.IDailyTrigger)newTask.Triggers.Create(TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY);
                    dailyTrigger.StartBoundary = startBoundary;
                    // DaysInterval is left at its default, because the daily trigger here has no
                    // interval argument.
                    dailyTrigger.EndBoundary = endBoundary;

                    break;
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY:
                    weeklyTrigger = (TaskScheduler.IWeeklyTrigger)newTask.Triggers.Create(TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY);
                    weeklyTrigger.StartBoundary = startBoundary;
                    weeklyTrigger.WeeksInterval = (short)intWeeksInterval;
                    weeklyTrigger.DaysOfWeek = (short)intDaysOfTheWeek;
                    weeklyTrigger.EndBoundary = endBoundary;

                    break;
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDATE:
                    monthlyTrigger = (TaskScheduler.IMonthlyTrigger)newTask.Triggers.Create(TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY);
                    monthlyTrigger.StartBoundary = startBoundary;
                    // DaysOfMonth is a bit mask passed through as given; GetTriggerPhrase later
                    // reads its highest set bit back as the day.
                    monthlyTrigger.DaysOfMonth = lngDays;
                    monthlyTrigger.MonthsOfYear = (short)intMonths;
                    monthlyTrigger.EndBoundary = endBoundary;

                    break;
                case (int)MSTask._TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDOW:
                    monthlyDOWTrigger = (TaskScheduler.IMonthlyDOWTrigger)newTask.Triggers.Create(TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW);
                    monthlyDOWTrigger.StartBoundary = startBoundary;
                    monthlyDOWTrigger.DaysOfWeek = (short)intDaysOfTheWeek;
                    monthlyDOWTrigger.MonthsOfYear = (short)intMonths;

                    // WhichWeek arrives on the 1-to-5 scale and is turned into the WeeksOfMonth
                    // bit or the last-week flag here.
                    SetWhichWeekForMonthlyDOWTrigger(intWhichWeek, ref monthlyDOWTrigger);

                    monthlyDOWTrigger.EndBoundary = endBoundary;

                    break;
            }


            error = 0;
            folder = taskScheduler.GetFolder(@"\");

            logonType = TaskScheduler._TASK_LOGON_TYPE.TASK_LOGON_PASSWORD;

            try
            {
                // TASK_CREATE only creates, so an existing task with the same name makes
                // registration fail; Main's DeleteTasks call clears the name before an existing
                // GUID is saved. The password logon type stores the given credentials with the
                // task.
                folder.RegisterTaskDefinition(strGUID, newTask, (int)TaskScheduler._TASK_CREATION.TASK_CREATE, windowsUserID, windowsPassword, logonType, string.Empty);
            }
            catch (System.Runtime.InteropServices.COMException exception)
            {
                // ErrorCode holds the HRESULT, which Main puts into the process exit code.
                error = exception.ErrorCode;
            }

            action = null;
            newTask = null;
            taskScheduler = null;

            return error;
        }


        /// <summary>
        /// Returns the trigger columns of the first task whose name starts with strTaskName, using
        /// the same version dispatch as ReadTasks, or an empty string when no task matches.
        /// </summary>
        private static string ReadTriggerProps(string strTaskName)
        {
            string triggerProps = string.Empty;

            if (_schedulerVersion == SchedulerVersion.Version1)
            {
                triggerProps = ReadTriggerPropsVersion1(strTaskName);
            }
            else
            {
                triggerProps = ReadTriggerPropsVersion2(strTaskName);
            }

            return triggerProps;
        }


        private static string ReadTriggerPropsVersion1(string strTaskName)
        {
            StringBuilder trigger = new StringBuilder();
            MSTask.ITaskScheduler taskScheduler;
            object workItemsObject;
            MSTask.IEnumWorkItems workItems;
            IntPtr taskItemsBuffer;
            uint workItemsFetched = 0;
            string taskItemStr;
            object taskActivator;
            MSTask.ITask task;
            taskScheduler = CreateTaskScheduler();

            trigger.Append(string.Empty);

            taskScheduler.Enum(out workItemsObject);
            workItems = (MSTask.IEnumWorkItems)workItemsObject;
            taskItemStr = string.Empty;

            // The loop stops at the first match, on a non-zero result from Next, or when Next
            // fetches nothing.
            while (workItems.Next(1, out taskItemsBuffer, out workItemsFetched) == 0)
            {
                if (workItemsFetched == 1)
                {
                    IntPtr currentItemPtr = System.Runtime.InteropServices.Marshal.ReadIntPtr(taskItemsBuffer);
                    String currentItem = System.Runtime.InteropServices.Marshal.PtrToStringUni(currentItemPtr);

                    // Only the item name is lowercased for the comparison. The full name,
                    // extension included, is what Activate receives.
                    if (currentItem.ToLower().StartsWith(strTaskName))
                    {
                        taskScheduler.Activate(currentItem, ref MSTask.IID_ITask, out taskActivator);
                        task = (MSTask.ITask)taskActivator;

                        GetTriggerDataForTask(task, ref trigger);

                        task = null;
                        break;
                    }
                }
                else
                    break;

                workItemsFetched = 0;
            }

            workItems = null;
            taskScheduler = null;

            return trigger.ToString();
        }


        private static string ReadTriggerPropsVersion2(string strTaskName)
        {
            StringBuilder trigger = new StringBuilder();

            trigger.Append(string.Empty);

            TaskScheduler.TaskSchedulerClass taskScheduler = new TaskScheduler.TaskSchedulerClass();
            taskScheduler.Connect(null, null, null, null);
            TaskScheduler.ITaskFolder folder = taskScheduler.GetFolder(@"\");
            TaskScheduler.IRegisteredTaskCollection readTasks = folder.GetTasks(0);

            if (readTasks != null)
            {
                foreach (TaskScheduler.IRegisteredTask task in readTasks)
                {
                    // This comparison is case-sensitive, and the loop stops at the first matching
                    // task.
                    if (task.Name.StartsWith(strTaskName))
                    {
                        GetTriggerDataForTask(task, ref trigger);
                        break;
                    }
                }

                readTasks = null;
            }

            folder = null;
            taskScheduler = null;

            return trigger.ToString();

        }


        /// <summary>
        /// Appends the 1.0 trigger columns for the task's first trigger, in this order: phrase,
        /// type, end month, end day, end year, weeks interval, days of week, days of month, months,
        /// which week, flags, begin year, begin month, begin day, hour, minute and next run time.
        /// The account follows only when converting, and the comment comes last with no tab after
        /// it.
        /// </summary>
        private static void GetTriggerDataForTask(MSTask.ITask task, ref StringBuilder strTriggerData)
        {
            object triggerObject;
            MSTask.ITaskTrigger taskTriggerInterface;
            MSTask.TASK_TRIGGER taskTrigger;
            string triggerPhrase;
            MSTask.SYSTEMTIME nextRun;
            short hrTo12;
            string am_pm;
            string acctNum;
            string comment;

            // Index 0 is the first trigger, and only that one is reported.
            task.GetTrigger(0, out triggerObject);
            taskTriggerInterface = (MSTask.ITaskTrigger)triggerObject;
            taskTriggerInterface.GetTrigger(out taskTrigger);

            triggerPhrase = GetTriggerPhrase(taskTriggerInterface);

            strTriggerData.Append(triggerPhrase + "\t");
            // The type is written as the enum's integer value, which is the same number the save
            // arguments use for Trigger.
            strTriggerData.Append(((int)taskTrigger.TriggerType).ToString() + "\t");
            strTriggerData.Append(taskTrigger.wEndMonth.ToString() + "\t");
            strTriggerData.Append(taskTrigger.wEndDay.ToString() + "\t");
            strTriggerData.Append(taskTrigger.wEndYear.ToString() + "\t");
            // The union members are read whatever the trigger type is, so the columns that belong
            // to another type hold whatever the overlapping union bytes contain, not necessarily
            // zero.
            strTriggerData.Append(taskTrigger.Type.Weekly.WeeksInterval.ToString() + "\t");
            strTriggerData.Append(taskTrigger.Type.Weekly.rgfDaysOfTheWeek.ToString() + "\t");
            strTriggerData.Append(taskTrigger.Type.MonthlyDate.rgfDays.ToString() + "\t");
            strTriggerData.Append(taskTrigger.Type.MonthlyDate.rgfMonths.ToString() + "\t");
            strTriggerData.Append(taskTrigger.Type.MonthlyDOW.wWhichWeek.ToString() + "\t");
            strTriggerData.Append(taskTrigger.rgFlags.ToString() + "\t");
            strTriggerData.Append(taskTrigger.wBeginYear.ToString() + "\t");
            strTriggerData.Append(taskTrigger.wBeginMonth.ToString() + "\t");
            strTriggerData.Append(taskTrigger.wBeginDay.ToString() + "\t");
            strTriggerData.Append(taskTrigger.wStartHour.ToString() + "\t");
            strTriggerData.Append(taskTrigger.wStartMinute.ToString() + "\t");

            nextRun = new MSTask.SYSTEMTIME();
            task.GetNextRunTime(ref nextRun);

            // Hours convert to a 12-hour clock: 0 gives 12 AM, 12 gives 12 PM and 13 gives 1 PM.
            hrTo12 = (short)(nextRun.Hour > 12 ? nextRun.Hour - 12 : (nextRun.Hour == 0 ? 12 : nextRun.Hour));
            am_pm = nextRun.Hour >= 12 ? "PM" : "AM";

            // Month, day and year are unpadded while minutes are padded, so 14:05 reads '2:05:00
            // PM' after the date; seconds always show as 00.
            strTriggerData.Append(nextRun.Month.ToString() + "/" + nextRun.Day.ToString() + "/" + nextRun.Year.ToString() + " " + hrTo12.ToString() + ":" + nextRun.Minute.ToString("00") + ":00 " + am_pm + "\t");

            // The account column exists only during legacy conversion, so a reader must know the
            // flag to count the columns.
            if (_convertingFromLegacy)
            {
                acctNum = string.Empty;

                task.GetAccountInformation(out acctNum);
                strTriggerData.Append(acctNum + "\t");
            }

            comment = string.Empty;
            task.GetComment(out comment);
            strTriggerData.Append(comment);

        }


        /// <summary>
        /// Produces the same columns as the 1.0 overload from a registered 2.0 task. Columns that a
        /// trigger type has no value for are filled with 0, and flags are always written as 0.
        /// </summary>
        private static void GetTriggerDataForTask(TaskScheduler.IRegisteredTask task, ref StringBuilder strTriggerData)
        {
            TaskScheduler.ITrigger trigger;

            strTriggerData.Append(GetTriggerPhrase(task) + "\t");
            // The Triggers collection is indexed from 1, so this is the first trigger.
            trigger = task.Definition.Triggers[1];

            // Type codes 0 to 4 are written as literals, in the order time, daily, weekly, monthly
            // and monthly by weekday. Any other trigger type writes none of these ten columns.
            switch (trigger.Type)
            {
                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME:
                    // A one-time trigger has no end date, interval or masks, so all nine value
                    // columns after the type are 0.
                    strTriggerData.Append("0" + "\t");
                    strTriggerData.Append("0" + "\t" + "0" + "\t" + "0" + "\t"); // End month, day, year ...
                    strTriggerData.Append("0" + "\t");
                    strTriggerData.Append("0" + "\t");
                    strTriggerData.Append("0" + "\t"); // DaysOfTheMonth
                    strTriggerData.Append("0" + "\t"); // MonthsOfTheYear
                    strTriggerData.Append("0" + "\t"); // WhichWeek
                    strTriggerData.Append("0" + "\t"); // Task flags

                    break;
                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY:
                    strTriggerData.Append("1" + "\t");

                    TaskScheduler.IDailyTrigger dailyTrigger = (TaskScheduler.IDailyTrigger)trigger;

                    // The end fields come out in month, day, year order, the same order the 1.0
                    // overload uses.
                    if (dailyTrigger.EndBoundary != null)
                    {
                        strTriggerData.Append(GetMonthFromTriggerBoundary(dailyTrigger.EndBoundary) + "\t");
                        strTriggerData.Append(GetDayFromTriggerBoundary(dailyTrigger.EndBoundary) + "\t");
                        strTriggerData.Append(GetYearFromTriggerBoundary(dailyTrigger.EndBoundary) + "\t");
                    }
                    else
                    {
                        strTriggerData.Append("0" + "\t" + "0" + "\t" + "0" + "\t");
                    }

                    strTriggerData.Append("0" + "\t");
                    strTriggerData.Append("0" + "\t");
                    strTriggerData.Append("0" + "\t"); // DaysOfTheMonth
                    strTriggerData.Append("0" + "\t"); // MonthsOfTheYear
                    strTriggerData.Append("0" + "\t"); // WhichWeek
                    strTriggerData.Append("0" + "\t"); // Task flags

                    break;
                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY:
                    strTriggerData.Append("2" + "\t");

                    TaskScheduler.IWeeklyTrigger weeklyTrigger = (TaskScheduler.IWeeklyTrigger)trigger;

                    if (weeklyTrigger.EndBoundary != null)
                    {
                        strTriggerData.Append(GetMonthFromTriggerBoundary(weeklyTrigger.EndBoundary) + "\t");
                        strTriggerData.Append(GetDayFromTriggerBoundary(weeklyTrigger.EndBoundary) + "\t");
                        strTriggerData.Append(GetYearFromTriggerBoundary(weeklyTrigger.EndBoundary) + "\t");
                    }
                    else
                    {
                        strTriggerData.Append("0" + "\t" + "0" + "\t" + "0" + "\t");
                    }

                    // WeeksInterval and DaysOfWeek fill the two columns that hold the 1.0 weekly
                    // union fields.
                    strTriggerData.Append(weeklyTrigger.WeeksInterval.ToString() + "\t");
                    strTriggerData.Append(weeklyTrigger.DaysOfWeek.ToString() + "\t");
                    strTriggerData.Append("0" + "\t"); // DaysOfTheMonth
                    strTriggerData.Append("0" + "\t"); // MonthsOfTheYear
                    strTriggerData.Append("0" + "\t"); // WhichWeek
                    strTriggerData.Append("0" + "\t"); // Task flags

                    break;
                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY:
                    strTriggerData.Append("3" + "\t");

                    TaskScheduler.IMonthlyTrigger monthlyTrigger = (TaskScheduler.IMonthlyTrigger)trigger;

                    if (monthlyTrigger.EndBoundary != null)
                    {
                        strTriggerData.Append(GetMonthFromTriggerBoundary(monthlyTrigger.EndBoundary) + "\t");
                        strTriggerData.Append(GetDayFromTriggerBoundary(monthlyTrigger.EndBoundary) + "\t");
                        strTriggerData.Append(GetYearFromTriggerBoundary(monthlyTrigger.EndBoundary) + "\t");
                    }
                    else
                    {
                        strTriggerData.Append("0" + "\t" + "0" + "\t" + "0" + "\t");
                    }

                    strTriggerData.Append("0" + "\t");
                    strTriggerData.Append("0" + "\t");
                    // DaysOfMonth and MonthsOfYear go out as their raw bit masks.
                    strTriggerData.Append(monthlyTrigger.DaysOfMonth.ToString() + "\t"); // DaysOfTheMonth
                    strTriggerData.Append(monthlyTrigger.MonthsOfYear.ToString() + "\t"); // MonthsOfTheYear
                    strTriggerData.Append("0" + "\t"); // WhichWeek
                    strTriggerData.Append("0" + "\t"); // Task flags

                    break;
                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW:
                    strTriggerData.Append("4" + "\t");

                    TaskScheduler.IMonthlyDOWTrigger monthlyDOWTrigger = (TaskScheduler.IMonthlyDOWTrigger)trigger;

                    if (monthlyDOWTrigger.EndBoundary != null)
                    {
                        strTriggerData.Append(GetMonthFromTriggerBoundary(monthlyDOWTrigger.EndBoundary) + "\t");
                        strTriggerData.Append(GetDayFromTriggerBoundary(monthlyDOWTrigger.EndBoundary) + "\t");
                        strTriggerData.Append(GetYearFromTriggerBoundary(monthlyDOWTrigger.EndBoundary) + "\t");
                    }
                    else
                    {
                        strTriggerData.Append("0" + "\t" + "0" + "\t" + "0" + "\t");
                    }

                    // For a monthly-by-weekday trigger, the days-of-week mask fills the same
                    // column the weekly days mask uses.
                    strTriggerData.Append("0" + "\t");
                    strTriggerData.Append(monthlyDOWTrigger.DaysOfWeek.ToString() + "\t");
                    strTriggerData.Append("0" + "\t"); // DaysOfTheMonth
                    strTriggerData.Append(monthlyDOWTrigger.MonthsOfYear.ToString() + "\t"); // MonthsOfTheYear
                    // WhichWeek is mapped back from WeeksOfMonth to the 1-to-5 scale that the save
                    // arguments use.
                    strTriggerData.Append(GetWhichWeekValueForMonthlyDOWTrigger(monthlyDOWTrigger).ToString() + "\t"); // WhichWeek
                    strTriggerData.Append("0" + "\t"); // Task flags

                    break;

            }

            // The start year, month, day, hour and minute are cut from StartBoundary as text, so
            // they keep their leading zeros; month 3 reads '03' here, where the 1.0 overload
            // writes '3'.
            strTriggerData.Append(GetYearFromTriggerBoundary(trigger.StartBoundary) + "\t");
            strTriggerData.Append(GetMonthFromTriggerBoundary(trigger.StartBoundary) + "\t");
            strTriggerData.Append(GetDayFromTriggerBoundary(trigger.StartBoundary) + "\t");
            strTriggerData.Append(GetHourFromTriggerBoundary(trigger.StartBoundary) + "\t");
            strTriggerData.Append(GetMinuteFromTriggerBoundary(trigger.StartBoundary) + "\t");

            // The next run time is the text of NextRunTime's own ToString, not the hand-built
            // 12-hour form of the 1.0 overload.
            strTriggerData.Append(task.NextRunTime.ToString() + "\t");

            // During conversion, the author stored at save time takes the place of the account
            // column.
            if (_convertingFromLegacy)
            {
                strTriggerData.Append(task.Definition.RegistrationInfo.Author + "\t");
            }

            strTriggerData.Append(task.Definition.RegistrationInfo.Description);

        }


        /// <summary>
        /// Takes the scheduler's own text for the trigger and spells out three-letter weekday names
        /// in full.
        /// </summary>
        private static string GetTriggerPhrase(MSTask.ITaskTrigger triggerInterface)
        {
            string triggerPhrase = string.Empty;

            triggerInterface.GetTriggerString(out triggerPhrase);

            // Each replacement is skipped when the full name is already present, because replacing
            // 'Sun' inside 'Sunday' would give 'Sundayday'. A phrase that holds both forms is left
            // as it is.
            if (triggerPhrase.Contains("Sun") && !triggerPhrase.Contains("Sunday"))
            {
                triggerPhrase = triggerPhrase.Replace("Sun", "Sunday");
            }

            if (triggerPhrase.Contains("Mon") && !triggerPhrase.Contains("Monday"))
            {
                triggerPhrase = triggerPhrase.Replace("Mon", "Monday");
            }

            if (triggerPhrase.Contains("Tue") && !triggerPhrase.Contains("Tuesday"))
            {
                triggerPhrase = triggerPhrase.Replace("Tue", "Tuesday");
            }

            if (triggerPhrase.Contains("Wed") && !triggerPhrase.Contains("Wednesday"))
            {
                triggerPhrase = triggerPhrase.Replace("Wed", "Wednesday");
            }

            if (triggerPhrase.Contains("Thu") && !triggerPhrase.Contains("Thursday"))
            {
                triggerPhrase = triggerPhrase.Replace("Thu", "Thursday");
            }

            if (triggerPhrase.Contains("Fri") && !triggerPhrase.Contains("Friday"))
            {
                triggerPhrase = triggerPhrase.Replace("Fri", "Friday");
            }

            if (triggerPhrase.Contains("Sat") && !triggerPhrase.Contains("Saturday"))
            {
                triggerPhrase = triggerPhrase.Replace("Sat", "Saturday");
            }

            // Starting at 9:00 AM on 10/7/2010.
            // Starting at 2:00 AM on 10/7/2010.
            // Starting at 1:15 AM every Monday, of every week, starting 10/7/2010.
            // Starting at 1:15 AM every Monday of every 2 weeks, starting 10/11/2010.
            // Starting at 9:00 AM every 10 of the month, starting 10/10/2010.
            // Starting at 9:00 AM on day 2 of every month, starting 10/5/2010.
            // Starting at 9:00 AM on last Monday of every month, starting 10/5/2010.

            return triggerPhrase;
        }


        /// <summary>
        /// Builds a phrase for the first trigger of a 2.0 task in the style of the 1.0 text: the
        /// start time and date, a part that depends on the trigger type, and an end date when
        /// EndBoundary is not null.
        /// </summary>
        private static string GetTriggerPhrase(TaskScheduler.IRegisteredTask task)
        {
            string triggerPhrase = string.Empty;

            TaskScheduler.ITrigger trigger = task.Definition.Triggers[1];

            int intYear = Convert.ToInt32(GetYearFromTriggerBoundary(trigger.StartBoundary));
            int intMonth = Convert.ToInt32(GetMonthFromTriggerBoundary(trigger.StartBoundary));
            int intDay = Convert.ToInt32(GetDayFromTriggerBoundary(trigger.StartBoundary));
            // Month and day lose their leading zeros through the int conversion, so '03' becomes
            // 3.
            string startDate = intMonth.ToString() + "/" + intDay.ToString() + "/" + intYear.ToString();
            int intHour = Convert.ToInt32(GetHourFromTriggerBoundary(trigger.StartBoundary));
            // The hour converts to 12-hour form: 0 gives 12 AM, 12 gives 12 PM and 15 gives 3 PM.
            // The minute stays as its two-digit text.
            int intHourTo12 = intHour > 12 ? intHour - 12 : (intHour == 0 ? 12 : intHour);
            string minute = GetMinuteFromTriggerBoundary(trigger.StartBoundary);
            string am_pm = intHour >= 12 ? "PM" : "AM";
            string startTime = intHourTo12.ToString() + ":" + minute + " " + am_pm;

            switch (trigger.Type)
            {
                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME:
                    triggerPhrase = "At " + startTime + " on " + startDate;

                    break;
                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY:
                    triggerPhrase = "At " + startTime + " every day, starting " + startDate;

                    break;

                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY:
                    TaskScheduler.IWeeklyTrigger weeklyTrigger = (TaskScheduler.IWeeklyTrigger)trigger;
                    string weekdaysText = string.Empty;

                    if (weeklyTrigger.DaysOfWeek > 0)
                    {
                        weekdaysText = " every";

                        // OR-ing a bit leaves DaysOfWeek unchanged only when that bit is already
                        // set, so each test checks one day, from Sunday as 1 up to Saturday as 64.
                        // DaysOfWeek 10 (2 + 8) gives ' every Monday, Wednesday' once the trailing
                        // comma is cut.
                        if ((weeklyTrigger.DaysOfWeek | 1) == weeklyTrigger.DaysOfWeek)
                        {
                            weekdaysText = weekdaysText + " Sunday,";
                        }

                        if ((weeklyTrigger.DaysOfWeek | 2) == weeklyTrigger.DaysOfWeek)
                        {
                            weekdaysText = weekdaysText + " Monday,";
                        }

                        if ((weeklyTrigger.DaysOfWeek | 4) == weeklyTrigger.DaysOfWeek)
                        {
                            weekdaysText = weekdaysText + " Tuesday,";
                        }

                        if ((weeklyTrigger.DaysOfWeek | 8) == weeklyTrigger.DaysOfWeek)
                        {
                            weekdaysText = weekdaysText + " Wednesday,";
                        }

                        if ((weeklyTrigger.DaysOfWeek | 16) == weeklyTrigger.DaysOfWeek)
                        {
                            weekdaysText = weekdaysText + " Thursday,";
                        }

                        if ((weeklyTrigger.DaysOfWeek | 32) == weeklyTrigger.DaysOfWeek)
                        {
                            weekdaysText = weekdaysText + " Friday,";
                        }

                        if ((weeklyTrigger.DaysOfWeek | 64) == weeklyTrigger.DaysOfWeek)
                        {
                            weekdaysText = weekdaysText + " Saturday,";
                        }

                        if (weekdaysText.EndsWith(","))
                        {
                            weekdaysText = weekdaysText.Substring(0, weekdaysText.Length - 1);
                        }
                    }

                    string weeksText = string.Empty;

                    // Only intervals of 1 and 2 get words; any other interval adds no text, so the
                    // phrase does not show it.
                    if (weeklyTrigger.WeeksInterval == 1)
                    {
                        weeksText = " of every week";
                    }
                    else if (weeklyTrigger.WeeksInterval == 2)
                    {
                        weeksText = " every other week";
                    }

                    triggerPhrase = "At " + startTime + weekdaysText + weeksText + ", starting " + startDate;

                    break;

                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY:
                    TaskScheduler.IMonthlyTrigger monthlyTrigger = (TaskScheduler.IMonthlyTrigger)trigger;

                    // Find the integer place value from the number of days of the month ...
                    int daysOfMonth = monthlyTrigger.DaysOfMonth;
                    // The loop halves the mask until it reaches 1 and counts the steps, which
                    // gives the position of the highest set bit: mask 1 gives day 1, 2 gives day 2
                    // and 16 gives day 5. With several days set, only the latest one shows, and a
                    // mask of 0 gives day 1.
                    int dayOfMonth = 1;

                    while (daysOfMonth / 2 >= 1)
                    {
                        daysOfMonth = (daysOfMonth / 2);
                        dayOfMonth++;
                    }

                    triggerPhrase = "At " + startTime + " on day " + dayOfMonth + " of every month, starting " + startDate;

                    break;
                case TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW:
                    TaskScheduler.IMonthlyDOWTrigger monthlyDOWTrigger = (TaskScheduler.IMonthlyDOWTrigger)trigger;
                    string whichWeek = string.Empty;

                    // WeeksOfMonth bits 1, 2, 4 and 8 stand for the first to fourth week, and 0
                    // with RunOnLastWeekOfMonth means the last week. Any other value leaves the
                    // week out of the phrase.
                    switch (monthlyDOWTrigger.WeeksOfMonth)
                    {
                        case 0:
                            if (monthlyDOWTrigger.RunOnLastWeekOfMonth)
                            {
                                whichWeek = " on the last";
                            }
                            break;
                        case 1:
                            whichWeek = " on the first";
                            break;
                        case 2:
                            whichWeek = " on the second";
                            break;
                        case 4:
                            whichWeek = " on the third";
                            break;
                        case 8:
                            whichWeek = " on the fourth";
                            break;
                    }

                    string weekday = string.Empty;

                    if (monthlyDOWTrigger.DaysOfWeek > 0)
                    {
                        // Unlike the weekly case, each match overwrites weekday, so with several
                        // days set only the highest bit is named; mask 34 (2 + 32) gives '
                        // Friday'.
                        if ((monthlyDOWTrigger.DaysOfWeek | 1) == monthlyDOWTrigger.DaysOfWeek)
                        {
                            weekday = " Sunday";
                        }

                        if ((monthlyDOWTrigger.DaysOfWeek | 2) == monthlyDOWTrigger.DaysOfWeek)
                        {
                            weekday = " Monday";
                        }

                        if ((monthlyDOWTrigger.DaysOfWeek | 4) == monthlyDOWTrigger.DaysOfWeek)
                        {
                            weekday = " Tuesday";
                        }

                        if ((monthlyDOWTrigger.DaysOfWeek | 8) == monthlyDOWTrigger.DaysOfWeek)
                        {
                            weekday = " Wednesday";
                        }

                        if ((monthlyDOWTrigger.DaysOfWeek | 16) == monthlyDOWTrigger.DaysOfWeek)
                        {
                            weekday = " Thursday";
                        }

                        if ((monthlyDOWTrigger.DaysOfWeek | 32) == monthlyDOWTrigger.DaysOfWeek)
                        {
                            weekday = " Friday";
                        }

                        if ((monthlyDOWTrigger.DaysOfWeek | 64) == monthlyDOWTrigger.DaysOfWeek)
                        {
                            weekday = " Saturday";
                        }
                    }

                    triggerPhrase = "At " + startTime + whichWeek + weekday + " of every month, starting " + startDate;

                    break;
            }

            // The end date is appended after the type part, with its leading zeros dropped in the
            // same way.
            if (trigger.EndBoundary != null)
            {
                int endYear = Convert.ToInt32(GetYearFromTriggerBoundary(trigger.EndBoundary));
                int endMonth = Convert.ToInt32(GetMonthFromTriggerBoundary(trigger.EndBoundary));
                int endDay = Convert.ToInt32(GetDayFromTriggerBoundary(trigger.EndBoundary));
                string endDate = endMonth.ToString() + "/" + endDay.ToString() + "/" + endYear.ToString();

                triggerPhrase = triggerPhrase + " and ending " + endDate;
            }

            return triggerPhrase;
        }


        /// <summary>
        /// Maps the 1-to-5 week choice onto the 2.0 fields: 1, 2, 3 and 4 become WeeksOfMonth 1, 2,
        /// 4 and 8, and 5 becomes 0 with the last-week flag. Any other value gives 0 and no flag,
        /// which GetWhichWeekValueForMonthlyDOWTrigger reads back as 0.
        /// </summary>
        private static void SetWhichWeekForMonthlyDOWTrigger(int smbValue, ref TaskScheduler.IMonthlyDOWTrigger trigger)
        {
            short weeksOfMonth = 0;
            bool runLastWeekOfMonth = false;

            switch (smbValue)
            {
                case 1:
                    weeksOfMonth = 1;
                    break;
                case 2:
                    weeksOfMonth = 2;
                    break;
                case 3:
                    weeksOfMonth = 4;
                    break;
                case 4:
                    weeksOfMonth = 8;
                    break;
                case 5: // last week
                    weeksOfMonth = 0;
                    runLastWeekOfMonth = true;

                    break;
            }

            // Both fields are always written, so an earlier last-week flag is cleared when another
            // week is chosen.
            trigger.WeeksOfMonth = weeksOfMonth;
            trigger.RunOnLastWeekOfMonth = runLastWeekOfMonth;
        }


        /// <summary>
        /// Reverses SetWhichWeekForMonthlyDOWTrigger: WeeksOfMonth 1, 2, 4 and 8 give 1 to 4, and 0
        /// with the last-week flag gives 5. A mask with several bits set, such as 3, matches no
        /// case and gives 0.
        /// </summary>
        private static int GetWhichWeekValueForMonthlyDOWTrigger(TaskScheduler.IMonthlyDOWTrigger trigger)
        {
            short smbValue = 0;

            switch (trigger.WeeksOfMonth)
            {
                case 0:
                    if (trigger.RunOnLastWeekOfMonth) // last week
                    {
                        smbValue = 5;
                    }
                    break;
                case 1:
                    smbValue = 1;
                    break;
                case 2:
                    smbValue = 2;
                    break;
                case 4:
                    smbValue = 3;
                    break;
                case 8:
                    smbValue = 4;
                    break;
            }

            return smbValue;
        }


        /// <summary>
        /// Deletes each comma-separated name through the scheduler version chosen in Main.
        /// </summary>
        private static void DeleteTasks(string taskGUIDs)
        {
            string[] guids;

            // Nothing is trimmed, so a space after a comma stays part of the next name.
            guids = taskGUIDs.Split(',');

            foreach (string guid in guids)
            {
                // Entries of 30 characters or fewer, such as the empty entry left by a trailing
                // comma, are skipped without a call.
                if (guid.Length > 30)
                {
                    if (_schedulerVersion == SchedulerVersion.Version1)
                    {
                        DeleteTaskVersion1(guid);
                    }
                    else
                    {
                        DeleteTaskVersion2(guid);
                    }
                }
            }
        }


        /// <summary>
        /// Enumerates the 1.0 work items and deletes the first one whose name, up to its first dot,
        /// equals strTaskGUID exactly, case included. When nothing matches, nothing is deleted.
        /// </summary>
        private static void DeleteTaskVersion1(string strTaskGUID)
        {
            MSTask.ITaskScheduler taskScheduler;
            object workItemsObject;
            MSTask.IEnumWorkItems workItems;
            IntPtr taskItemsBuffer;
            uint workItemsFetched = 0;
            string taskItemStr;


            taskScheduler = CreateTaskScheduler();

            taskScheduler.Enum(out workItemsObject);
            workItems = (MSTask.IEnumWorkItems)workItemsObject;
            taskItemStr = String.Empty;

            while ((workItems.Next(1, out taskItemsBuffer, out workItemsFetched) == 0) && (workItemsFetched == 1))
            {
                IntPtr currentItemPtr = System.Runtime.InteropServices.Marshal.ReadIntPtr(taskItemsBuffer);
                String currentItem = System.Runtime.InteropServices.Marshal.PtrToStringUni(currentItemPtr);

                //delete the .job extension 

                if (currentItem.IndexOf('.') >= 0)
                {
                    taskItemStr = currentItem.Substring(0, Math.Min(currentItem.Length, currentItem.IndexOf('.')));
                }
                else
                {
                    taskItemStr = currentItem;
                }

                if (taskItemStr == strTaskGUID)
                {
                    // Delete receives the name without its extension.
                    taskScheduler.Delete(taskItemStr);
                    break;
                }
            }

            workItems = null;
            taskScheduler = null;
        }


        /// <summary>
        /// Deletes through the root folder of the 2.0 scheduler once it finds a task whose name
        /// begins with strTaskGUID.
        /// </summary>
        private static void DeleteTaskVersion2(string strTaskGUID)
        {
            TaskScheduler.TaskSchedulerClass taskScheduler = new TaskScheduler.TaskSchedulerClass();

            taskScheduler.Connect(null, null, null, null);
            TaskScheduler.ITaskFolder folder = taskScheduler.GetFolder(@"\");
            TaskScheduler.IRegisteredTaskCollection readTasks = folder.GetTasks(0);

            if (readTasks != null)
            {
                foreach (TaskScheduler.IRegisteredTask task in readTasks)
                {
                    if (task.Name.StartsWith(strTaskGUID))
                    {
                        // The delete call names strTaskGUID itself and passes 0 as the flags
                        // argument.
                        folder.DeleteTask(strTaskGUID, 0);
                        break;
                    }
                }

                readTasks = null;
            }

            folder = null;
            taskScheduler = null;
        }


        /// <summary>
        /// For example, "ZalriRix.SARA.exe" gives "SARA". The 9 characters removed are the
        /// "zalririx." prefix, matched without regard to case; the SQL-era names lose their
        /// "Sage.100.Contractor." prefix the same way ("Sage.100.Contractor.SADMB.exe" gives "SADMB").
        /// </summary>
        private static string GetBasicProgramName(string executableName)
        {
            string retVal = string.Empty;
            string fileName = System.IO.Path.GetFileNameWithoutExtension(executableName); ;

            // The prefix test ignores case, but Substring keeps the original casing of the rest,
            // so 'zalririx.Sara' gives 'Sara'.
            if (fileName.ToLower().StartsWith("zalririx."))
            {
                retVal = fileName.Substring(9);
            }
            else if (IsSqlEraProgram(executableName))
            {
                // The SQL-era prefix that IsSqlEraProgram tests is 20 characters long, so
                // Substring(20) leaves only the part after it.
                retVal = fileName.Substring(20);
            }
            else
            {
                retVal = fileName;
            }

            return retVal;
        }


        /// <summary>
        /// Compares lowercased text with a lowercase prefix, so the match ignores case; it tests
        /// executableName as passed, folder part included.
        /// </summary>
        private static bool IsSqlEraProgram(string executableName)
        {
            return executableName.ToLower().StartsWith("sage.100.contractor.");
        }


        /// <summary>
        /// The SQL-era programs read the lists from their own temporary folder (TempFileFolderSQL),
        /// the older ones from TempFileFolder.
        /// </summary>
        private static string TempFileFolderFor(string executableName)
        {
            return IsSqlEraProgram(executableName) ? PathHelper.TempFileFolderSQL : PathHelper.TempFileFolder;
        }


        /// <summary>
        /// Writes the new task's name as a single line to a file named New, then the basic program
        /// name, then Task.txt (for example NewSARATask.txt), replacing any earlier file.
        /// </summary>
        private static void WriteNewTaskGuid(string executableName, string guid)
        {
            string baseBinaryName = GetBasicProgramName(executableName);
            string newGuidFileName = TempFileFolderFor(executableName) + "New" + baseBinaryName + "Task.txt";
            System.IO.StreamWriter newGuidFile = new System.IO.StreamWriter(newGuidFileName, false, System.Text.Encoding.Default);

            newGuidFile.WriteLine(guid);
            newGuidFile.Close();
            newGuidFile.Dispose();
        }


        /// <summary>
        /// Writes the list to the basic program name plus Tasks.txt, such as SARATasks.txt, one
        /// record per line, replacing the previous file.
        /// </summary>
        private static void WriteTaskList(string executableName, string taskList)
        {
            string baseBinaryName = GetBasicProgramName(executableName);
            string taskListFileName = TempFileFolderFor(executableName) + baseBinaryName + "Tasks.txt";
            string formattedTask = string.Empty;
            System.IO.StreamWriter taskListFile = new System.IO.StreamWriter(taskListFileName, false, System.Text.Encoding.Default);

            // Each pass of Str_Nxt_Stx removes one record and its '\r' from taskList, so the loop
            // ends when the string is used up.
            while (taskList.Length > 0)
            {
                formattedTask = Str_Nxt_Stx(ref taskList, "\r");
                // The '\r' is written back before WriteLine's own line ending, so on Windows each
                // line ends with '\r\r\n'.
                taskListFile.WriteLine(formattedTask + "\r");
            }

            taskListFile.Close();
            taskListFile.Dispose();
        }


        /// <summary>
        /// Splits off the text before the first DlmChr and removes it, together with the delimiter,
        /// from DtaStr. With no delimiter, the whole rest is returned and DtaStr becomes empty. For
        /// 'a\rb', the first call returns 'a' and leaves 'b', and the second returns 'b' and leaves
        /// ''.
        /// </summary>
        private static string Str_Nxt_Stx(ref string DtaStr, string DlmChr)
        {
            string Str_Nxt_Stx = string.Empty;
            int LenPos = 0;

            // Null or empty input returns an empty string and leaves DtaStr as it is.
            if (Object.ReferenceEquals(DtaStr, null))
            {
                return Str_Nxt_Stx;
            }
            else if (DtaStr.Length == 0)
            {
                return Str_Nxt_Stx;
            }

            // Adding one turns IndexOf's -1 for 'not found' into 0, so a LenPos above 0 means a
            // delimiter was found at LenPos - 1.
            LenPos = DtaStr.IndexOf(DlmChr) + 1;

            if (LenPos > 0)
            {
                Str_Nxt_Stx = DtaStr.Substring(0, LenPos - 1);
                DtaStr = DtaStr.Substring(LenPos);
            }
            else
            {
                Str_Nxt_Stx = DtaStr;
                DtaStr = "";
            }

            return Str_Nxt_Stx;

        }


        /// <summary>
        /// Returns false at the first required save key that is missing. It checks presence only,
        /// not whether the numeric values parse, and PasswordOnInput is not required.
        /// </summary>
        private static bool IsValidCommandLine(Arguments CommandLine)
        {
            if (CommandLine["GUID"] == null)
            {
                return false;
            }

            if (CommandLine["StartDay"] == null)
            {
                return false;
            }

            if (CommandLine["StartMonth"] == null)
            {
                return false;
            }

            if (CommandLine["StartYear"] == null)
            {
                return false;
            }

            if (CommandLine["EndDay"] == null)
            {
                return false;
            }

            if (CommandLine["EndMonth"] == null)
            {
                return false;
            }

            if (CommandLine["EndYear"] == null)
            {
                return false;
            }

            if (CommandLine["Hour"] == null)
            {
                return false;
            }

            if (CommandLine["EndYear"] == null)
            {
                return false;
            }

            if (CommandLine["Hour"] == null)
            {
                return false;
            }

            if (CommandLine["Minute"] == null)
            {
                return false;
            }

            if (CommandLine["Trigger"] == null)
            {
                return false;
            }

            if (CommandLine["Weeks"] == null)
            {
                return false;
            }

            if (CommandLine["DaysOfWeek"] == null)
            {
                return false;
            }

            if (CommandLine["Days"] == null)
            {
                return false;
            }

            if (CommandLine["Months"] == null)
            {
                return false;
            }

            if (CommandLine["WhichWeek"] == null)
            {
                return false;
            }

            if (CommandLine["Flags"] == null)
            {
                return false;
            }

            if (CommandLine["Comment"] == null)
            {
                return false;
            }

            if (CommandLine["Path"] == null)
            {
                return false;
            }

            if (CommandLine["Task"] == null)
            {
                return false;
            }

            if (CommandLine["UserID"] == null)
            {
                return false;
            }

            if (CommandLine["Password"] == null)
            {
                return false;
            }

            if (CommandLine["ExecuteProgram"] == null)
            {
                return false;
            }

            return true;
        }


        #endregion
    }
}
