/*
 * Tests how alerts compute their next run date and name their output, how the alert event log and
 * startup log keep entries, and how an alert query runs on the scripted company shared through a
 * test collection. The date and name tests only call static AlertManager methods. The log tests
 * point the product share or the startup log at temporary content and restore it afterwards. The
 * query tests open the company, put it into the global DatabaseConnection and the MiddleMan caches
 * through OnCompanyAsSaamOpensIt, and put back the previously open server and database once the
 * body finishes. Static flags such as IsCanadaVersion, strUserID and ScrLst are changed only
 * inside try blocks whose finally restores them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Data.Tests;
using NorveTor.SQL;
using Xunit;
using ZalriRix.DataAccess;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;

namespace Reporting.Tests
{
    /// <summary>
    /// When an alert runs next, and how its output is named.
    /// </summary>
    public class AlertRulesTests
    {
        [Fact]
        public void CalculateNextRunDate_DailyRunsTomorrow()
        {
            // Daily ignores the day argument, and since DateTime.Today has no time part, the
            // expected value is midnight tomorrow.
            Assert.Equal(DateTime.Today.AddDays(1), AlertManager.CalculateNextRunDate(AlertManager.QueryFrequency.Daily, 0));
        }

        [Fact]
        public void CalculateNextRunDate_WeeklyRunsOnTheDayWithinAWeekAndNotToday()
        {
            int today = (int)DateTime.Today.DayOfWeek;
            // Every weekday is tried: the result must fall on that weekday, strictly after today
            // and within seven days; asking for today's weekday gives the same weekday a week on,
            // never today itself.
            for (int day = 0; day < 7; day++)
            {
                DateTime next = AlertManager.CalculateNextRunDate(AlertManager.QueryFrequency.Weekly, day);
                Assert.Equal((DayOfWeek)day, next.DayOfWeek);
                Assert.True(next > DateTime.Today && next <= DateTime.Today.AddDays(7));
                if (day == today)
                {
                    Assert.Equal(DateTime.Today.AddDays(7), next);
                }
            }
        }

        [Fact]
        public void CalculateNextRunDate_MonthlyKeepsTheDayWithinTheMonthsLength()
        {
            // Day 31 is clamped to the length of the month it lands in; a 30-day month expects day
            // 30, because Math.Min(31, 30) is 30.
            DateTime next = AlertManager.CalculateNextRunDate(AlertManager.QueryFrequency.Monthly, 31);
            Assert.True(next > DateTime.Today);
            Assert.Equal(Math.Min(31, DateTime.DaysInMonth(next.Year, next.Month)), next.Day);

            // Asking for today's day of the month must give a date strictly after today and no
            // more than one month later.
            DateTime sameDay = AlertManager.CalculateNextRunDate(AlertManager.QueryFrequency.Monthly, DateTime.Today.Day);
            Assert.True(sameDay > DateTime.Today && sameDay <= DateTime.Today.AddMonths(1));
        }

        [Fact]
        public void GetAlertOutputName_GroupsDashboardAndEmailOutputs()
        {
            // An output with no flag set names as "Undefined"; combinations of dashboard outputs
            // name as "Dashboard", and a dashboard combined with email as "Dashboard & Email".
            Assert.Equal("Undefined", AlertManager.GetAlertOutputName(AlertManager.AlertOutput.None));
            Assert.Equal("Email", AlertManager.GetAlertOutputName(AlertManager.AlertOutput.Email));
            Assert.Equal("Dashboard", AlertManager.GetAlertOutputName(AlertManager.AlertOutput.OtherDashboardAndMyDashboard));
            Assert.Equal("Dashboard & Email", AlertManager.GetAlertOutputName(AlertManager.AlertOutput.OtherDashboardAndEmail));
        }

        [Fact]
        public void ClearOldEventsFromLog_CanadianLogInTheOlderDateFormatKeepsItsEntries()
        {
            // The share name is kept so the finally block can put it back; meanwhile the user's
            // log path resolves under a fresh temporary folder.
            string share = PathHelper.ProductShareName;
            string folder = Path.Combine(Path.GetTempPath(), "AlertLog_" + Guid.NewGuid().ToString("N"));
            PathHelper.ProductShareName = folder;
            GlobalValues.IsCanadaVersion = true;
            try
            {
                // The user's application data folder must exist before the event log file can be
                // written into it.
                Directory.CreateDirectory(PathHelper.UserAppDataRootSQL("ann"));
                // Earlier Canadian versions wrote the date as MM/dd/yyyy.
                File.WriteAllText(ProgramAlertLoggingHandler.GetEventLogFilePath("ann"),
                    DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.GetCultureInfo("en-US")) + " 10:15:00;  ann;  5;  Job over budget;  Notification emailed\r\n");

                // The entry is dated today, so it is within any age limit; clearing must parse the
                // month-first date rather than drop the line as unreadable.
                ProgramAlertLoggingHandler.ClearOldEventsFromLog("ann");

                List<string> events = ProgramAlertLoggingHandler.GetRecentEventsFromLog("ann", new List<int>(), 90, false);
                // The kept entry comes back with its date rewritten as yyyy-MM-dd and the rest of
                // the line unchanged.
                Assert.Equal(new[] { DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US")) + " 10:15:00;  ann;  5;  Job over budget;  Notification emailed" }, events);
            }
            finally
            {
                GlobalValues.IsCanadaVersion = false;
                PathHelper.ProductShareName = share;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CloseStartupLogFile_KeepsTheCompanyOfTheEntriesItReloaded()
        {
            // The program names its folders with backslashes (MONO_IOMAP maps them for it).
            string log = AlertLoggingHandler.GetStartupEventLogFilePath().Replace('\\', Path.DirectorySeparatorChar);
            // An existing startup log on the machine is saved so the finally block can restore it;
            // null marks that none existed.
            string kept = File.Exists(log) ? File.ReadAllText(log) : null;
            // An entry of an earlier run that could not open its company.
            string entry = DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.GetCultureInfo("en-US")) + " 10:15:00;  Acme;  Unable to process alerts: The database connection was invalid";
            File.WriteAllText(log, entry + "\r\n");
            try
            {
                // Initializing reloads the file's entries and closing writes them back; the
                // assertion requires the single entry to come back exactly, with its company name
                // and date as written.
                AlertLoggingHandler.InitializeStartupLogFile();
                AlertLoggingHandler.CloseStartupLogFile();

                Assert.Equal(new[] { entry }, File.ReadAllLines(log));
            }
            finally
            {
                // The log is deleted if the test created it, and otherwise rewritten with its
                // earlier content.
                if (kept == null)
                    File.Delete(log);
                else
                    File.WriteAllText(log, kept);
            }
        }
    }

    /// <summary>
    /// An alert's query run on a company made with the project's scripts, as the alert wizard
    /// tries it.
    /// </summary>
    [Collection("Sara company")]
    public class AlertQueryTests
    {
        /// <summary>
        /// The shared scripted company comes from the test collection fixture, so rows inserted
        /// here stay visible to other tests in the collection.
        /// </summary>
        private readonly SaraCompany company;

        public AlertQueryTests(SaraCompany company)
        {
            this.company = company;
        }

        [SqlStubFact]
        public void ProcessAlerts_ShowsTheDisplayFieldsWhenSortedOnAnotherField()
        {
            // Sorting on recnum puts 10 before 20, so the account names must come back in that
            // order even though the display field is the name.
            company.Execute("INSERT INTO lgract (recnum, lngnme) VALUES (10, N'Petty cash'), (20, N'Undeposited funds')");
            OnCompanyAsSaamOpensIt(database =>
            {
                AlertManager.AlertQuery query = AlertManager.InitializeAlert();
                query.Database = database;
                query.User = SqlStub.User;
                query.QueryName = "Accounts";
                query.PrimaryTable = "lgract";
                query.Tables = "lgract";
                query.Fields = "lgract.lngnme";
                query.SortFields = "lgract.recnum";
                query.Output = AlertManager.AlertOutput.MyDashboard;
                var alerts = new AlertManager();
                string failure;

                // The second argument true runs the query the way the wizard tries it, and the
                // grid the alert would show is read from testNotification.
                Assert.True(alerts.ProcessAlerts(new List<AlertManager.AlertQuery> { query }, true, out failure), failure);
                // Each display value is followed by the two separator characters from
                // GlobalValues, so the expected text begins with both rows in sort order.
                Assert.StartsWith("Petty cash" + GlobalValues.CHR165 + GlobalValues.CHR167 + "Undeposited funds" + GlobalValues.CHR165 + GlobalValues.CHR167,
                    alerts.testNotification.DisplayGridData);
            });
        }

        [SqlStubFact]
        public void ProcessAlerts_ScheduledAlertIsRefusedWhenItsCriteriaFieldIsSecured()
        {
            company.Execute("INSERT INTO lgract (recnum, lngnme) VALUES (30, N'Payroll clearing')");
            // A next run date in the past makes this stored alert due when it is processed as
            // scheduled.
            company.Execute("INSERT INTO altqry (usrnme, qrynme, nxtrun) VALUES (N'sa', N'Clearing', N'01/01/2020')");
            OnCompanyAsSaamOpensIt(database =>
            {
                // The open user ID is saved so the finally block can restore it for later tests.
                string openUser = GlobalValues.strUserID;
                // A due alert of a user who may not see the account name, selecting on it.
                GlobalValues.strUserID = "ann";
                // Listing lgract.lngnme in ScrLst makes the account name a secured field for the
                // user set above.
                ReportUtilities.ScrLst = "lgract.lngnme";
                AlertManager.AlertQuery query = AlertManager.InitializeAlert();
                query.Database = database;
                // The stored alert's record number is read back so that processing can find the
                // row; SQL Server ignores trailing spaces when comparing with =, so 'Clearing '
                // matches the stored name.
                query.RecordNumber = decimal.Parse(ZalriRix.StringUtilities.MBString.ConvertToStringArray(database.ReadData("Select altqry.recnum From altqry Where altqry.qrynme = 'Clearing '").GetFieldData()[0])[1]);
                query.User = SqlStub.User;
                query.QueryName = "Clearing";
                query.Status = AlertManager.QueryStatus.Active;
                query.NextRun = "01/01/2020";
                query.PrimaryTable = "lgract";
                query.Tables = "lgract";
                query.Fields = "lgract.recnum";
                query.SelectFields = "lgract.lngnme";
                query.SelectValues = "\t\tEqual\tPayroll clearing\t\t";
                query.Output = AlertManager.AlertOutput.MyDashboard;
                string failure;

                try
                {
                    // Passing false runs the alert as a scheduled run; the failure text is not
                    // checked, because the assertion looks only at whether an alert row was
                    // written.
                    new AlertManager().ProcessAlerts(new List<AlertManager.AlertQuery> { query }, false, out failure);
                    // No alerts row with the query's description means the alert was refused
                    // instead of producing results.
                    Assert.Empty(database.ReadData("Select alerts.recnum From alerts Where alerts.dscrpt = 'Clearing '").GetFieldData());
                }
                finally
                {
                    ReportUtilities.ScrLst = string.Empty;
                    GlobalValues.strUserID = openUser;
                }
            });
        }

        /// <summary>
        /// Runs the body with the company opened as Saam opens it before it runs the alerts, then
        /// puts back the company that was open.
        /// </summary>
        private void OnCompanyAsSaamOpensIt(Action<Database> body)
        {
            // The server and database are disposed when the body returns, after the globals have
            // been pointed back at what was open before.
            using (var server = new Server(SqlStub.Address, SqlStub.User, SqlStub.Password))
            using (Database database = server.GetDatabase(company.Name))
            {
                // The globally open server and database are saved first so the finally block can
                // restore them for other tests.
                Server openServer = DatabaseConnection.Server;
                Database openDatabase = DatabaseConnection.singleton.Database;
                DatabaseConnection.Server = server;
                DatabaseConnection.singleton.Database = database;
                // Column and field properties are loaded from the test company so the static
                // MiddleMan caches describe its tables while the body runs.
                MiddleMan.LoadStaticColumnProperties(database);
                MiddleMan.LoadStaticFieldProperties(database);

                try
                {
                    body(database);
                }
                finally
                {
                    // Flushing the caches keeps this company's properties from leaking into later
                    // tests before the previous connection is restored.
                    MiddleMan.FlushCaches();
                    DatabaseConnection.singleton.Database = openDatabase;
                    DatabaseConnection.Server = openServer;
                }
            }
        }
    }
}
