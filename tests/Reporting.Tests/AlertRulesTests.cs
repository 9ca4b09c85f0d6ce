using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Xunit;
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
            Assert.Equal(DateTime.Today.AddDays(1), AlertManager.CalculateNextRunDate(AlertManager.QueryFrequency.Daily, 0));
        }

        [Fact]
        public void CalculateNextRunDate_WeeklyRunsOnTheDayWithinAWeekAndNotToday()
        {
            int today = (int)DateTime.Today.DayOfWeek;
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
            DateTime next = AlertManager.CalculateNextRunDate(AlertManager.QueryFrequency.Monthly, 31);
            Assert.True(next > DateTime.Today);
            Assert.Equal(Math.Min(31, DateTime.DaysInMonth(next.Year, next.Month)), next.Day);

            DateTime sameDay = AlertManager.CalculateNextRunDate(AlertManager.QueryFrequency.Monthly, DateTime.Today.Day);
            Assert.True(sameDay > DateTime.Today && sameDay <= DateTime.Today.AddMonths(1));
        }

        [Fact]
        public void GetAlertOutputName_GroupsDashboardAndEmailOutputs()
        {
            Assert.Equal("Undefined", AlertManager.GetAlertOutputName(AlertManager.AlertOutput.None));
            Assert.Equal("Email", AlertManager.GetAlertOutputName(AlertManager.AlertOutput.Email));
            Assert.Equal("Dashboard", AlertManager.GetAlertOutputName(AlertManager.AlertOutput.OtherDashboardAndMyDashboard));
            Assert.Equal("Dashboard & Email", AlertManager.GetAlertOutputName(AlertManager.AlertOutput.OtherDashboardAndEmail));
        }

        [Fact]
        public void ClearOldEventsFromLog_CanadianLogInTheOlderDateFormatKeepsItsEntries()
        {
            string share = PathHelper.ProductShareName;
            string folder = Path.Combine(Path.GetTempPath(), "AlertLog_" + Guid.NewGuid().ToString("N"));
            PathHelper.ProductShareName = folder;
            GlobalValues.IsCanadaVersion = true;
            try
            {
                Directory.CreateDirectory(PathHelper.UserAppDataRootSQL("ann"));
                // Earlier Canadian versions wrote the date as MM/dd/yyyy.
                File.WriteAllText(ProgramAlertLoggingHandler.GetEventLogFilePath("ann"),
                    DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.GetCultureInfo("en-US")) + " 10:15:00;  ann;  5;  Job over budget;  Notification emailed\r\n");

                ProgramAlertLoggingHandler.ClearOldEventsFromLog("ann");

                List<string> events = ProgramAlertLoggingHandler.GetRecentEventsFromLog("ann", new List<int>(), 90, false);
                Assert.Equal(new[] { DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.GetCultureInfo("en-US")) + " 10:15:00;  ann;  5;  Job over budget;  Notification emailed" }, events);
            }
            finally
            {
                GlobalValues.IsCanadaVersion = false;
                PathHelper.ProductShareName = share;
                Directory.Delete(folder, true);
            }
        }
    }
}
