// Stand-in for the Task Scheduler 2.0 COM interop (namespace TaskScheduler), for machines without
// the Windows scheduler service. Only the members the task writer calls are here. Tasks of the root
// folder are kept as one XML file each in a store folder: the TASKSCHEDULER_STORE environment
// variable, or "TaskScheduler" under the local application data folder. Nothing is run: the store
// only records what is registered, and NextRunTime is worked out from the first trigger. The
// account and password given at registration are not checked, and the password is not kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace TaskScheduler
{
    public enum _TASK_ACTION_TYPE
    {
        TASK_ACTION_EXEC = 0,
        TASK_ACTION_COM_HANDLER = 5,
        TASK_ACTION_SEND_EMAIL = 6,
        TASK_ACTION_SHOW_MESSAGE = 7
    }

    public enum _TASK_COMPATIBILITY
    {
        TASK_COMPATIBILITY_AT = 0,
        TASK_COMPATIBILITY_V1 = 1,
        TASK_COMPATIBILITY_V2 = 2,
        TASK_COMPATIBILITY_V2_1 = 3
    }

    public enum _TASK_CREATION
    {
        TASK_VALIDATE_ONLY = 1,
        TASK_CREATE = 2,
        TASK_UPDATE = 4,
        TASK_CREATE_OR_UPDATE = 6
    }

    public enum _TASK_LOGON_TYPE
    {
        TASK_LOGON_NONE = 0,
        TASK_LOGON_PASSWORD = 1,
        TASK_LOGON_S4U = 2,
        TASK_LOGON_INTERACTIVE_TOKEN = 3,
        TASK_LOGON_GROUP = 4,
        TASK_LOGON_SERVICE_ACCOUNT = 5,
        TASK_LOGON_INTERACTIVE_TOKEN_OR_PASSWORD = 6
    }

    public enum _TASK_RUNLEVEL
    {
        TASK_RUNLEVEL_LUA = 0,
        TASK_RUNLEVEL_HIGHEST = 1
    }

    public enum _TASK_TRIGGER_TYPE2
    {
        TASK_TRIGGER_EVENT = 0,
        TASK_TRIGGER_TIME = 1,
        TASK_TRIGGER_DAILY = 2,
        TASK_TRIGGER_WEEKLY = 3,
        TASK_TRIGGER_MONTHLY = 4,
        TASK_TRIGGER_MONTHLYDOW = 5
    }

    public interface IAction
    {
        _TASK_ACTION_TYPE Type { get; }
    }

    public interface IExecAction : IAction
    {
        string Path { get; set; }
        string Arguments { get; set; }
        string WorkingDirectory { get; set; }
    }

    public interface IActionCollection : IEnumerable
    {
        IAction Create(_TASK_ACTION_TYPE type);
    }

    public interface ITrigger
    {
        _TASK_TRIGGER_TYPE2 Type { get; }
        string StartBoundary { get; set; }
        string EndBoundary { get; set; }
    }

    public interface ITimeTrigger : ITrigger { }

    public interface IDailyTrigger : ITrigger { }

    public interface IWeeklyTrigger : ITrigger
    {
        short WeeksInterval { get; set; }
        short DaysOfWeek { get; set; }
    }

    public interface IMonthlyTrigger : ITrigger
    {
        int DaysOfMonth { get; set; }
        short MonthsOfYear { get; set; }
    }

    public interface IMonthlyDOWTrigger : ITrigger
    {
        short DaysOfWeek { get; set; }
        short MonthsOfYear { get; set; }
        short WeeksOfMonth { get; set; }
        bool RunOnLastWeekOfMonth { get; set; }
    }

    public interface ITriggerCollection : IEnumerable
    {
        ITrigger Create(_TASK_TRIGGER_TYPE2 type);
        /// <summary>1-based, as in the COM collection.</summary>
        ITrigger this[int index] { get; }
    }

    public interface IRegistrationInfo
    {
        string Author { get; set; }
        string Description { get; set; }
    }

    public interface IIdleSettings
    {
        bool StopOnIdleEnd { get; set; }
    }

    public interface ITaskSettings
    {
        _TASK_COMPATIBILITY Compatibility { get; set; }
        int Priority { get; set; }
        IIdleSettings IdleSettings { get; }
        bool DisallowStartIfOnBatteries { get; set; }
        bool StopIfGoingOnBatteries { get; set; }
        string ExecutionTimeLimit { get; set; }
        string DeleteExpiredTaskAfter { get; set; }
    }

    public interface IPrincipal
    {
        _TASK_RUNLEVEL RunLevel { get; set; }
    }

    public interface ITaskDefinition
    {
        IRegistrationInfo RegistrationInfo { get; }
        ITaskSettings Settings { get; }
        IPrincipal Principal { get; }
        IActionCollection Actions { get; }
        ITriggerCollection Triggers { get; }
    }

    public interface IRegisteredTask
    {
        string Name { get; }
        ITaskDefinition Definition { get; }
        DateTime NextRunTime { get; }
    }

    public interface IRegisteredTaskCollection : IEnumerable
    {
        int Count { get; }
    }

    public interface ITaskFolder
    {
        IRegisteredTaskCollection GetTasks(int flags);
        void DeleteTask(string name, int flags);
        IRegisteredTask RegisterTaskDefinition(string path, ITaskDefinition pDefinition, int flags, object userId, object password, _TASK_LOGON_TYPE logonType, object sddl);
    }

    public class TaskSchedulerClass
    {
        private bool _connected;

        /// <summary>
        /// Any non-empty server name throws here, and the user, domain and password are ignored;
        /// the Windows scheduler can connect to another computer and under the account given.
        /// </summary>
        public void Connect(object serverName, object user, object domain, object password)
        {
            // Only this machine has a store; a named server cannot be reached.
            if (serverName != null && !string.IsNullOrEmpty(serverName.ToString()))
            {
                throw new COMException("The task scheduler of another computer cannot be reached.", unchecked((int)0x800706BA));
            }

            _connected = true;
        }

        public ITaskFolder GetFolder(string path)
        {
            CheckConnected();

            // Any path but the root throws in this stub, while the Windows scheduler also opens
            // subfolders below the root.
            if (path != @"\")
            {
                throw new FileNotFoundException("Only the root task folder exists.", path);
            }

            return new TaskFolder(TaskStore.Folder);
        }

        public ITaskDefinition NewTask(uint flags)
        {
            CheckConnected();

            return new TaskDefinition();
        }

        private void CheckConnected()
        {
            if (!_connected)
            {
                throw new COMException("The task scheduler is not connected.", unchecked((int)0x80041322));
            }
        }
    }

    internal static class TaskStore
    {
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("TASKSCHEDULER_STORE");

                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TaskScheduler");
                }

                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }

    internal class TaskFolder : ITaskFolder
    {
        private readonly string _folder;

        public TaskFolder(string folder)
        {
            _folder = folder;
        }

        private string FileOf(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '\\', '/' }) >= 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Not a task name of the root folder.", "name");
            }

            return Path.Combine(_folder, name + ".xml");
        }

        /// <summary>
        /// The flags are ignored and every stored task is returned, whereas the Windows scheduler
        /// leaves hidden tasks out unless TASK_ENUM_HIDDEN (1) is set.
        /// </summary>
        public IRegisteredTaskCollection GetTasks(int flags)
        {
            List<IRegisteredTask> tasks = new List<IRegisteredTask>();

            foreach (string file in Directory.GetFiles(_folder, "*.xml").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                tasks.Add(new RegisteredTask(Path.GetFileNameWithoutExtension(file), TaskDefinition.Load(XElement.Load(file))));
            }

            return new RegisteredTaskCollection(tasks);
        }

        public void DeleteTask(string name, int flags)
        {
            string file = FileOf(name);

            if (!File.Exists(file))
            {
                throw new FileNotFoundException("The task does not exist.", name);
            }

            File.Delete(file);
        }

        /// <summary>
        /// Only a plain name is accepted and the sddl argument is ignored; the Windows scheduler
        /// takes a path with folders, gives a task registered with a null path a GUID name, and
        /// applies the sddl as the task's security descriptor.
        /// </summary>
        public IRegisteredTask RegisterTaskDefinition(string path, ITaskDefinition pDefinition, int flags, object userId, object password, _TASK_LOGON_TYPE logonType, object sddl)
        {
            string file = FileOf(path);
            TaskDefinition definition = (TaskDefinition)pDefinition;
            bool exists = File.Exists(file);

            if (exists && (flags & (int)_TASK_CREATION.TASK_UPDATE) == 0)
            {
                // ERROR_ALREADY_EXISTS as an HRESULT.
                throw new COMException("Cannot create a file when that file already exists.", unchecked((int)0x800700B7));
            }

            if (!exists && (flags & (int)_TASK_CREATION.TASK_CREATE) == 0)
            {
                throw new FileNotFoundException("The task does not exist.", path);
            }

            if (definition.Actions.Cast<IAction>().Count() == 0)
            {
                // SCHED_E_MISSINGNODE: a task needs at least one action.
                throw new COMException("The task has no action.", unchecked((int)0x80041319));
            }

            foreach (ITrigger trigger in definition.Triggers)
            {
                TriggerBase.ParseBoundary(trigger.StartBoundary, "StartBoundary");
                TriggerBase.ParseBoundary(trigger.EndBoundary, "EndBoundary");
            }

            if ((flags & (int)_TASK_CREATION.TASK_VALIDATE_ONLY) == 0)
            {
                definition.Save(userId == null ? null : userId.ToString(), logonType).Save(file);
            }

            return new RegisteredTask(path, definition);
        }
    }

    internal class RegisteredTaskCollection : IRegisteredTaskCollection
    {
        private readonly List<IRegisteredTask> _tasks;

        public RegisteredTaskCollection(List<IRegisteredTask> tasks)
        {
            _tasks = tasks;
        }

        public int Count { get { return _tasks.Count; } }

        public IEnumerator GetEnumerator()
        {
            return _tasks.GetEnumerator();
        }
    }

    internal class RegisteredTask : IRegisteredTask
    {
        public RegisteredTask(string name, TaskDefinition definition)
        {
            Name = name;
            Definition = definition;
        }

        public string Name { get; private set; }

        public ITaskDefinition Definition { get; private set; }

        /// <summary>
        /// The next start of the first trigger after now, or 12/30/1899 (the COM zero date) when
        /// it will not run again.
        /// </summary>
        public DateTime NextRunTime
        {
            get
            {
                // Only the first trigger counts here; the Windows scheduler takes the earliest
                // next run over all triggers of the task.
                TriggerBase trigger = ((TaskDefinition)Definition).Triggers.Cast<TriggerBase>().FirstOrDefault();
                DateTime? next = trigger == null ? null : trigger.NextStartAfter(DateTime.Now);

                return next ?? new DateTime(1899, 12, 30);
            }
        }
    }

    internal class RegistrationInfo : IRegistrationInfo
    {
        public string Author { get; set; }
        public string Description { get; set; }
    }

    internal class IdleSettings : IIdleSettings
    {
        public bool StopOnIdleEnd { get; set; } = true;
    }

    internal class TaskSettings : ITaskSettings
    {
        public _TASK_COMPATIBILITY Compatibility { get; set; } = _TASK_COMPATIBILITY.TASK_COMPATIBILITY_V2;
        public int Priority { get; set; } = 7;
        public IIdleSettings IdleSettings { get; } = new IdleSettings();
        public bool DisallowStartIfOnBatteries { get; set; } = true;
        public bool StopIfGoingOnBatteries { get; set; } = true;
        public string ExecutionTimeLimit { get; set; } = "PT72H";
        public string DeleteExpiredTaskAfter { get; set; }
    }

    internal class Principal : IPrincipal
    {
        public _TASK_RUNLEVEL RunLevel { get; set; }
    }

    internal class ExecAction : IExecAction
    {
        public _TASK_ACTION_TYPE Type { get { return _TASK_ACTION_TYPE.TASK_ACTION_EXEC; } }
        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
    }

    internal class ActionCollection : IActionCollection
    {
        private readonly List<IAction> _actions = new List<IAction>();

        public IAction Create(_TASK_ACTION_TYPE type)
        {
            // Only program actions can be made in this stub, while the Windows scheduler also
            // creates COM handler actions.
            if (type != _TASK_ACTION_TYPE.TASK_ACTION_EXEC)
            {
                throw new NotSupportedException("Only program actions are kept by this stand-in.");
            }

            IAction action = new ExecAction();
            _actions.Add(action);
            return action;
        }

        public IEnumerator GetEnumerator()
        {
            return _actions.GetEnumerator();
        }
    }

    internal abstract class TriggerBase : ITrigger
    {
        private string _endBoundary;

        public abstract _TASK_TRIGGER_TYPE2 Type { get; }

        public string StartBoundary { get; set; }

        /// <summary>An empty boundary is no boundary, and reads back as null.</summary>
        public string EndBoundary
        {
            get { return string.IsNullOrEmpty(_endBoundary) ? null : _endBoundary; }
            set { _endBoundary = value; }
        }

        public static DateTime? ParseBoundary(string boundary, string name)
        {
            if (string.IsNullOrEmpty(boundary))
            {
                return null;
            }

            DateTime value;

            // Only this exact form is accepted here; the Windows scheduler also takes a boundary
            // with a time zone offset such as +02:00 or Z.
            if (!DateTime.TryParseExact(boundary, "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                // SCHED_E_MALFORMEDXML
                throw new COMException("The " + name + " is not a valid date and time: " + boundary, unchecked((int)0x8004131A));
            }

            return value;
        }

        /// <summary>True when the trigger starts on this day (the day is on or after the start day).</summary>
        protected abstract bool RunsOn(DateTime day, DateTime start);

        public DateTime? NextStartAfter(DateTime now)
        {
            DateTime? start = ParseBoundary(StartBoundary, "StartBoundary");
            DateTime? end = ParseBoundary(EndBoundary, "EndBoundary");

            if (start == null)
            {
                return null;
            }

            DateTime day = (now > start.Value ? now : start.Value).Date;

            // Every rule here repeats within a year and a month and a week, so two years cover it.
            for (int i = 0; i < 800; i++, day = day.AddDays(1))
            {
                DateTime run = day + start.Value.TimeOfDay;

                if (end != null && run > end.Value)
                {
                    return null;
                }

                if (run >= start.Value && run > now && RunsOn(day, start.Value.Date))
                {
                    return run;
                }
            }

            return null;
        }
    }

    internal class TimeTrigger : TriggerBase, ITimeTrigger
    {
        public override _TASK_TRIGGER_TYPE2 Type { get { return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME; } }

        protected override bool RunsOn(DateTime day, DateTime start)
        {
            return day == start;
        }
    }

    internal class DailyTrigger : TriggerBase, IDailyTrigger
    {
        public override _TASK_TRIGGER_TYPE2 Type { get { return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY; } }

        protected override bool RunsOn(DateTime day, DateTime start)
        {
            return true;
        }
    }

    internal class WeeklyTrigger : TriggerBase, IWeeklyTrigger
    {
        public override _TASK_TRIGGER_TYPE2 Type { get { return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY; } }
        public short WeeksInterval { get; set; } = 1;
        public short DaysOfWeek { get; set; }

        protected override bool RunsOn(DateTime day, DateTime start)
        {
            // Weeks are counted from the week (starting Sunday) that holds the start day.
            int weeks = (int)((day - start.AddDays(-(int)start.DayOfWeek)).TotalDays / 7);

            return (DaysOfWeek & (1 << (int)day.DayOfWeek)) != 0 && weeks % Math.Max((int)WeeksInterval, 1) == 0;
        }
    }

    internal class MonthlyTrigger : TriggerBase, IMonthlyTrigger
    {
        public override _TASK_TRIGGER_TYPE2 Type { get { return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY; } }
        public int DaysOfMonth { get; set; }
        public short MonthsOfYear { get; set; }

        protected override bool RunsOn(DateTime day, DateTime start)
        {
            return (DaysOfMonth & (1 << (day.Day - 1))) != 0 && (MonthsOfYear & (1 << (day.Month - 1))) != 0;
        }
    }

    internal class MonthlyDOWTrigger : TriggerBase, IMonthlyDOWTrigger
    {
        public override _TASK_TRIGGER_TYPE2 Type { get { return _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW; } }
        public short DaysOfWeek { get; set; }
        public short MonthsOfYear { get; set; }
        public short WeeksOfMonth { get; set; }
        public bool RunOnLastWeekOfMonth { get; set; }

        protected override bool RunsOn(DateTime day, DateTime start)
        {
            int week = (day.Day - 1) / 7;
            bool lastWeek = day.AddDays(7).Month != day.Month;

            return (DaysOfWeek & (1 << (int)day.DayOfWeek)) != 0 && (MonthsOfYear & (1 << (day.Month - 1))) != 0
                && ((week < 4 && (WeeksOfMonth & (1 << week)) != 0) || (RunOnLastWeekOfMonth && lastWeek));
        }
    }

    internal class TriggerCollection : ITriggerCollection
    {
        private readonly List<ITrigger> _triggers = new List<ITrigger>();

        public ITrigger Create(_TASK_TRIGGER_TYPE2 type)
        {
            TriggerBase trigger;

            switch (type)
            {
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_TIME: trigger = new TimeTrigger(); break;
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY: trigger = new DailyTrigger(); break;
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY: trigger = new WeeklyTrigger(); break;
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY: trigger = new MonthlyTrigger(); break;
                case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLYDOW: trigger = new MonthlyDOWTrigger(); break;
                // Event triggers throw here, and the enum lacks the idle, boot, logon and other
                // trigger types that the Windows scheduler creates.
                default: throw new NotSupportedException("Only time triggers are kept by this stand-in.");
            }

            _triggers.Add(trigger);
            return trigger;
        }

        public ITrigger this[int index]
        {
            get
            {
                if (index < 1 || index > _triggers.Count)
                {
                    throw new ArgumentOutOfRangeException("index");
                }

                return _triggers[index - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _triggers.GetEnumerator();
        }
    }

    internal class TaskDefinition : ITaskDefinition
    {
        public IRegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public ITaskSettings Settings { get; } = new TaskSettings();
        public IPrincipal Principal { get; } = new Principal();
        public IActionCollection Actions { get; } = new ActionCollection();
        public ITriggerCollection Triggers { get; } = new TriggerCollection();

        public XElement Save(string userId, _TASK_LOGON_TYPE logonType)
        {
            XElement task = new XElement("Task",
                new XElement("RegistrationInfo", new XElement("Author", RegistrationInfo.Author), new XElement("Description", RegistrationInfo.Description)),
                new XElement("Principal", new XElement("UserId", userId), new XElement("LogonType", logonType), new XElement("RunLevel", Principal.RunLevel)),
                new XElement("Settings",
                    new XElement("Compatibility", Settings.Compatibility),
                    new XElement("Priority", Settings.Priority),
                    new XElement("StopOnIdleEnd", Settings.IdleSettings.StopOnIdleEnd),
                    new XElement("DisallowStartIfOnBatteries", Settings.DisallowStartIfOnBatteries),
                    new XElement("StopIfGoingOnBatteries", Settings.StopIfGoingOnBatteries),
                    new XElement("ExecutionTimeLimit", Settings.ExecutionTimeLimit),
                    new XElement("DeleteExpiredTaskAfter", Settings.DeleteExpiredTaskAfter)));

            XElement actions = new XElement("Actions");
            foreach (IExecAction action in Actions)
            {
                actions.Add(new XElement("Exec", new XElement("Command", action.Path), new XElement("Arguments", action.Arguments), new XElement("WorkingDirectory", action.WorkingDirectory)));
            }

            XElement triggers = new XElement("Triggers");
            foreach (TriggerBase trigger in Triggers)
            {
                XElement element = new XElement(trigger.Type.ToString(), new XElement("StartBoundary", trigger.StartBoundary), new XElement("EndBoundary", trigger.EndBoundary));
                WeeklyTrigger weekly = trigger as WeeklyTrigger;
                MonthlyTrigger monthly = trigger as MonthlyTrigger;
                MonthlyDOWTrigger monthlyDOW = trigger as MonthlyDOWTrigger;

                if (weekly != null)
                {
                    element.Add(new XElement("WeeksInterval", weekly.WeeksInterval), new XElement("DaysOfWeek", weekly.DaysOfWeek));
                }
                if (monthly != null)
                {
                    element.Add(new XElement("DaysOfMonth", monthly.DaysOfMonth), new XElement("MonthsOfYear", monthly.MonthsOfYear));
                }
                if (monthlyDOW != null)
                {
                    element.Add(new XElement("DaysOfWeek", monthlyDOW.DaysOfWeek), new XElement("MonthsOfYear", monthlyDOW.MonthsOfYear),
                        new XElement("WeeksOfMonth", monthlyDOW.WeeksOfMonth), new XElement("RunOnLastWeekOfMonth", monthlyDOW.RunOnLastWeekOfMonth));
                }
                triggers.Add(element);
            }

            task.Add(actions, triggers);
            return task;
        }

        public static TaskDefinition Load(XElement task)
        {
            TaskDefinition definition = new TaskDefinition();
            XElement info = task.Element("RegistrationInfo");
            XElement settings = task.Element("Settings");

            definition.RegistrationInfo.Author = Text(info, "Author");
            definition.RegistrationInfo.Description = Text(info, "Description");
            definition.Principal.RunLevel = (_TASK_RUNLEVEL)Enum.Parse(typeof(_TASK_RUNLEVEL), Text(task.Element("Principal"), "RunLevel"));
            definition.Settings.Compatibility = (_TASK_COMPATIBILITY)Enum.Parse(typeof(_TASK_COMPATIBILITY), Text(settings, "Compatibility"));
            definition.Settings.Priority = int.Parse(Text(settings, "Priority"));
            definition.Settings.IdleSettings.StopOnIdleEnd = bool.Parse(Text(settings, "StopOnIdleEnd"));
            definition.Settings.DisallowStartIfOnBatteries = bool.Parse(Text(settings, "DisallowStartIfOnBatteries"));
            definition.Settings.StopIfGoingOnBatteries = bool.Parse(Text(settings, "StopIfGoingOnBatteries"));
            definition.Settings.ExecutionTimeLimit = Text(settings, "ExecutionTimeLimit");
            definition.Settings.DeleteExpiredTaskAfter = Text(settings, "DeleteExpiredTaskAfter");

            foreach (XElement exec in task.Element("Actions").Elements("Exec"))
            {
                IExecAction action = (IExecAction)definition.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC);
                action.Path = Text(exec, "Command");
                action.Arguments = Text(exec, "Arguments");
                action.WorkingDirectory = Text(exec, "WorkingDirectory");
            }

            foreach (XElement element in task.Element("Triggers").Elements())
            {
                ITrigger trigger = definition.Triggers.Create((_TASK_TRIGGER_TYPE2)Enum.Parse(typeof(_TASK_TRIGGER_TYPE2), element.Name.LocalName));
                trigger.StartBoundary = Text(element, "StartBoundary");
                trigger.EndBoundary = Text(element, "EndBoundary");

                if (trigger is IWeeklyTrigger weekly)
                {
                    weekly.WeeksInterval = short.Parse(Text(element, "WeeksInterval"));
                    weekly.DaysOfWeek = short.Parse(Text(element, "DaysOfWeek"));
                }
                else if (trigger is IMonthlyTrigger monthly)
                {
                    monthly.DaysOfMonth = int.Parse(Text(element, "DaysOfMonth"));
                    monthly.MonthsOfYear = short.Parse(Text(element, "MonthsOfYear"));
                }
                else if (trigger is IMonthlyDOWTrigger monthlyDOW)
                {
                    monthlyDOW.DaysOfWeek = short.Parse(Text(element, "DaysOfWeek"));
                    monthlyDOW.MonthsOfYear = short.Parse(Text(element, "MonthsOfYear"));
                    monthlyDOW.WeeksOfMonth = short.Parse(Text(element, "WeeksOfMonth"));
                    monthlyDOW.RunOnLastWeekOfMonth = bool.Parse(Text(element, "RunOnLastWeekOfMonth"));
                }
            }

            return definition;
        }

        private static string Text(XElement parent, string name)
        {
            XElement element = parent == null ? null : parent.Element(name);

            return element == null || element.IsEmpty ? null : element.Value;
        }
    }
}
