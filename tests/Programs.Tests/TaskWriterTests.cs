/*
 * Drives the task writer's entry point in this process, with TASKSCHEDULER_STORE aiming its
 * scheduler at a temporary folder. Results are read back through the writer's AllTasks command,
 * which writes tab-separated records to SaraTasks.txt in PathHelper.TempFileFolder. Each test
 * saves tasks with SaveArgs, lists them with ListSaraTasks, and checks both the record fields and
 * the schedule text the writer builds. The constructor and Dispose reset the environment variable,
 * the exit code and the list file around every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using ZalriRix.PathUtilities;

namespace Programs.Tests
{
    /// <summary>
    /// The task writer as its callers start it: save (replace) a Sara task, list the tasks of a
    /// program, delete tasks. The scheduler is the stand-in, kept in a folder of this test.
    /// </summary>
    public class TaskWriterTests : IDisposable
    {
        private readonly string _store = Path.Combine(Path.GetTempPath(), "TaskWriterTests-" + Guid.NewGuid().ToString("N"));
        private static readonly string ListFile = PathHelper.TempFileFolder + "SaraTasks.txt";

        public TaskWriterTests()
        {
            // This is set before any Run, so every writer call in the test reads and writes only
            // this test's store.
            Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", _store);
            // The writer runs in this process, so Environment.ExitCode is whatever it last set.
            // Zeroing it here keeps an earlier test's code from counting for this one.
            Environment.ExitCode = 0;
            File.Delete(ListFile);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TASKSCHEDULER_STORE", null);
            File.Delete(ListFile);
            if (Directory.Exists(_store))
            {
                Directory.Delete(_store, true);
            }
        }

        private static void Run(params string[] args)
        {
            // Passes the arguments as one string array, the way a command line arrives at the
            // entry point; no process is started.
            Assembly.Load("ZalriRix.TaskWriter").EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>The writer's save command line, as the report scheduler builds it.</summary>
        private static string[] SaveArgs(string guid, int trigger, int weeks, int daysOfWeek, int days, int months, int whichWeek, int endYear, string password = "")
        {
            List<string> args = new List<string>
            {
                "/GUID", guid, "/StartDay", "7", "/StartMonth", "10", "/StartYear", "2030",
                "/EndDay", "31", "/EndMonth", "12", "/EndYear", endYear.ToString(), "/Hour", "21", "/Minute", "5",
                "/Trigger", trigger.ToString(), "/Weeks", weeks.ToString(), "/DaysOfWeek", daysOfWeek.ToString(),
                "/Days", days.ToString(), "/Months", months.ToString(), "/WhichWeek", whichWeek.ToString(), "/Flags", "0",
                "/Comment", "Job cost report", "/Path", "C:£Programs£", "/Task", "SERVER=tcp:127.0.0.1,14330",
                "/UserID", "«SYSTEM»", "/ExecuteProgram", "ZalriRix.Sara.exe"
            };
            // A null password leaves the /Password switch out entirely, while the default empty
            // string still sends the switch with an empty value.
            if (password != null)
            {
                args.AddRange(new[] { "/Password", password });
            }
            return args.ToArray();
        }

        /// <summary>Asks the writer for the Sara task list and returns its records, split into fields.</summary>
        private static List<string[]> ListSaraTasks()
        {
            // Deleting the file first means a missing file after the run reads as no tasks rather
            // than as a stale list.
            File.Delete(ListFile);
            Run("/GUID", "None", "/Command", "AllTasks", "/Path", "C:£Temp£", "/ExecuteProgram", "ZalriRix.Sara.exe");

            if (!File.Exists(ListFile))
            {
                return new List<string[]>();
            }

            // Blank lines are dropped and each record is split on tabs. Field 0 is the task name,
            // 1 the schedule text, 2 to 11 the schedule numbers, 12 to 16 the start, and the last
            // field the comment.
            return File.ReadAllLines(ListFile).Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList();
        }

        private static string NewGuid()
        {
            // Upper-case GUID strings are what the asserts compare with field 0 of a record.
            return Guid.NewGuid().ToString().ToUpper();
        }

        [Fact]
        public void SavedWeeklyTaskIsListedWithItsSchedule()
        {
            string guid = NewGuid();

            // Trigger 2 with days-of-week 6: Sunday is bit 0, so 6 sets bits 1 and 2, Monday and
            // Tuesday, as the expected text shows.
            Run(SaveArgs(guid, 2, 1, 6, 0, 0, 0, 2031));

            Assert.Equal(0, Environment.ExitCode);
            string[] task = Assert.Single(ListSaraTasks());
            Assert.Equal(guid, task[0]);
            Assert.Equal("At 9:05 PM every Monday, Tuesday of every week, starting 10/7/2030 and ending 12/31/2031", task[1]);
            // type, end month/day/year, weeks, days of week, month days, months, which week, flags
            Assert.Equal(new[] { "2", "12", "31", "2031", "1", "6", "0", "0", "0", "0" }, task.Skip(2).Take(10));
            // start year, month, day, hour, minute
            Assert.Equal(new[] { "2030", "10", "07", "21", "05" }, task.Skip(12).Take(5));
            Assert.Equal("Job cost report", task.Last());
        }

        [Fact]
        public void SavingUnderAnExistingNameReplacesTheTask()
        {
            string guid = NewGuid();

            Run(SaveArgs(guid, 1, 0, 0, 0, 0, 0, 0));
            // The second save uses days-of-week 1, Sunday, and weeks 2, every other week. The
            // single record left, with the second save's text, shows the first save was replaced.
            // End year 0 leaves the end date out of the text.
            Run(SaveArgs(guid, 2, 2, 1, 0, 0, 0, 0));

            Assert.Equal(0, Environment.ExitCode);
            string[] task = Assert.Single(ListSaraTasks());
            Assert.Equal("At 9:05 PM every Sunday every other week, starting 10/7/2030", task[1]);
        }

        [Fact]
        public void DeleteRemovesEachListedTask()
        {
            string first = NewGuid();
            string second = NewGuid();
            string kept = NewGuid();
            Run(SaveArgs(first, 1, 0, 0, 0, 0, 0, 0));
            Run(SaveArgs(second, 1, 0, 0, 0, 0, 0, 0));
            Run(SaveArgs(kept, 1, 0, 0, 0, 0, 0, 0));

            // A single argument holding comma-separated names deletes each of them. The middle
            // name matches no saved task, and the name after it is still deleted.
            Run(first + ",SHORT," + second);

            string[] task = Assert.Single(ListSaraTasks());
            Assert.Equal(kept, task[0]);
        }

        [Fact]
        public void SaveWithoutEveryRequiredSwitchSchedulesNothing()
        {
            Run(SaveArgs(NewGuid(), 1, 0, 0, 0, 0, 0, 0, password: null));

            Assert.Empty(ListSaraTasks());
        }

        [Fact]
        public void OneTimeTaskGetsNoEndDate()
        {
            // Trigger 0 is a one-time task: the 2031 end year passed in is dropped both from the
            // text and from fields 2 to 5.
            Run(SaveArgs(NewGuid(), 0, 0, 0, 0, 0, 0, 2031));

            string[] task = Assert.Single(ListSaraTasks());
            Assert.Equal("At 9:05 PM on 10/7/2030", task[1]);
            Assert.Equal(new[] { "0", "0", "0", "0" }, task.Skip(2).Take(4));
        }

        [Theory]
        // which week 1-4 are the first to fourth week, 5 the last one
        [InlineData(1, " on the first Friday")]
        [InlineData(3, " on the third Friday")]
        [InlineData(5, " on the last Friday")]
        public void MonthlyByWeekdayKeepsTheWeekOfTheMonth(int whichWeek, string phrase)
        {
            // Trigger 4 with days-of-week 32, bit 5, Friday. Months is 4095, all twelve month bits
            // set, which the text reads as every month.
            Run(SaveArgs(NewGuid(), 4, 0, 32, 0, 4095, whichWeek, 0));

            string[] task = Assert.Single(ListSaraTasks());
            Assert.Equal("At 9:05 PM" + phrase + " of every month, starting 10/7/2030", task[1]);
            Assert.Equal("4", task[2]);
            Assert.Equal("32", task[7]);
            Assert.Equal("4095", task[9]);
            Assert.Equal(whichWeek.ToString(), task[10]);
        }

        [Fact]
        public void MonthlyByDateNamesTheDayOfTheMonth()
        {
            // bit 0 is day 1, so 1 << 14 is the 15th
            Run(SaveArgs(NewGuid(), 3, 0, 0, 1 << 14, 4095, 0, 0));

            // Trigger 3 reads the day bits: 1 << 14 is 16384, named as day 15 and kept unchanged
            // in field 8.
            string[] task = Assert.Single(ListSaraTasks());
            Assert.Equal("At 9:05 PM on day 15 of every month, starting 10/7/2030", task[1]);
            Assert.Equal((1 << 14).ToString(), task[8]);
        }
    }
}
