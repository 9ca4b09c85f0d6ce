/*
 * Works out pay periods for a company's payroll schedules and the dates an employee can record
 * time for. GetPayPeriodSettings reads the single payprd row into a Settings object, and the
 * Get*PayPeriods builders turn those settings into lists of PayPeriod ranges, newest first,
 * reaching back from around today to the start of the current year. GetCurrentPayPeriods and
 * GetLastCompletedPayPeriods pick one period per enabled schedule from those lists.
 * GetEmployeePayDates matches the employee's schedule code from employ against a PeriodType and
 * expands that period into single days. The builders measure from DateTime.Now, so their lists
 * move with the clock and not with an effective date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ZalriRix.SharedWithWebApi
{
    public static class PayPeriodHelper
    {
        // returns a list of Dates that the employee/user could possibly have Time Records for
        public static List<DateTime> GetEmployeePayDates(string connectionString, string email)
        {
            // Today's date at midnight falls inside any period that covers today, because periods
            // run from midnight on the start day to 23:59 on the end day.
            return GetEmployeePayDates(connectionString, email, DateTime.Now.Date);
        }

        public static List<DateTime> GetEmployeePayDates(string connectionString, string email, DateTime effectiveDate)
        {
            List<DateTime> dates = new List<DateTime>();
            // When no remids row matches the email this is 0, which equals no PeriodType value, so
            // an empty list is returned.
            byte empPayPeriod = GetEmployeePayPeriod(connectionString, email);
            var all = GetCurrentPayPeriods(GetPayPeriodSettings(connectionString), effectiveDate);
            // Entries are null when a schedule is enabled but none of its periods contains
            // effectiveDate, hence the null check.
            var timeRecordPeriod = all.Find(x => x != null && (byte)x.Type == empPayPeriod); // weekly=1, bi-weekly=2, semi-monthly=3, monthly=4
            if (timeRecordPeriod != null)
            {
                // Walks one day at a time from Start to End inclusive: a weekly period from Monday
                // 00:00 to Sunday 23:59 yields seven dates, and a semimonthly period from 16 to 31
                // March yields sixteen.
                for (var day = timeRecordPeriod.Start.Date; day <= timeRecordPeriod.End.Date; day = day.AddDays(1))
                    dates.Add(day.Date);
            }
            return dates;
        }

        /// <summary>
        /// A has* flag is true only when the matching payprd value was present or non-zero.
        /// </summary>
        public class Settings
        {
            public bool hasWeeklyPeriods;
            public bool hasBiweeklyPeriods;
            public bool hasSemimonthlyPeriods;
            public bool hasMonthlyPeriods;
            public DayOfWeek? endingDayForWeeklyPeriods;
            public DateTime? firstPayPeriodOfYearForBiweeklyPeriods;
            public int endingDayOfMonthForFirstSemimonthlyPeriods;
            public int endingDayOfMonthForSecondSemimonthlyPeriods;
            public int endingDayOfMonthForMonthlyPeriods;
        }

        public static Settings GetPayPeriodSettings(string connectionString)
        {
            var settings = new Settings { endingDayForWeeklyPeriods = null, firstPayPeriodOfYearForBiweeklyPeriods = null }; ;

            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // 0 lets the query run with no time limit.
                    cmd.CommandTimeout = 0;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = @"SELECT [wklend], [biwend], [semi_1], [semi_2], [mthend] FROM [payprd];";
                    // Only the first row is read. With no row the method returns null, and each
                    // method here treats null settings as having no schedules.
                    using (var reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        if (reader.Read())
                        {
                            // GetByte expects these columns to be tinyint and non-null; only
                            // biwend is checked for NULL.
                            var weekDayEnding = reader.GetByte(0);
                            DateTime? firstPayPeriodStart = null;
                            if (!reader.IsDBNull(1))
                                firstPayPeriodStart = reader.GetDateTime(1);
                            settings.endingDayOfMonthForFirstSemimonthlyPeriods = reader.GetByte(2);
                            settings.endingDayOfMonthForSecondSemimonthlyPeriods = reader.GetByte(3);
                            settings.endingDayOfMonthForMonthlyPeriods = reader.GetByte(4);

                            // wklend 0 means no weekly schedule. Otherwise it counts from 1, so 1
                            // becomes Sunday and 6 becomes DayOfWeek 5, Friday.
                            if (weekDayEnding != 0)
                                settings.endingDayForWeeklyPeriods = ((DayOfWeek)(weekDayEnding - 1));
                            if (firstPayPeriodStart != null)
                                settings.firstPayPeriodOfYearForBiweeklyPeriods = firstPayPeriodStart;

                            settings.hasWeeklyPeriods = settings.endingDayForWeeklyPeriods != null;
                            settings.hasBiweeklyPeriods = settings.firstPayPeriodOfYearForBiweeklyPeriods != null;
                            // Semimonthly needs both end days, so either one left at 0 turns it
                            // off.
                            settings.hasSemimonthlyPeriods = settings.endingDayOfMonthForFirstSemimonthlyPeriods > 0 && settings.endingDayOfMonthForSecondSemimonthlyPeriods > 0;
                            settings.hasMonthlyPeriods = settings.endingDayOfMonthForMonthlyPeriods > 0;

                            return settings;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The authid argument holds the email passed in by GetEmployeePayDates. ExecuteScalar
        /// returns null when no remids row matches, and 0 is then returned, which matches no
        /// period type.
        /// </summary>
        private static byte GetEmployeePayPeriod(string connectionString, string authid)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandTimeout = 0;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddWithValue("@authid", authid);
                    cmd.CommandText = @"
SELECT
	[payprd]
FROM
	[dbo].[employ]
JOIN
	[dbo].[remids] ON [dbo].[remids].[empnum] = [dbo].[employ].[recnum]
WHERE [dbo].[remids].[authid] = @authid;";
                    var payPeriod = cmd.ExecuteScalar();
                    // ExecuteScalar takes the first column of the first row, so if one email
                    // matches several remids rows, only one row's value is used.
                    return payPeriod == null ? (byte)0 : Convert.ToByte(payPeriod);
                }
            }
        }

        public class PayPeriod
        {
            public PeriodType Type { get; set; }
            public DateTime Start { get; set; }
            public DateTime End { get; set; }

            /// <summary>
            /// Start moves to midnight and End moves to 23:59 of periodEnd's own day, so a period
            /// ending 7 March runs through 7 March 23:59. A check time between 23:59 and midnight
            /// falls outside every period.
            /// </summary>
            public PayPeriod(PeriodType periodType, DateTime periodStart, DateTime periodEnd)
            {
                Type = periodType;
                Start = periodStart.Date;
                // End dates are right before midnight of day prior to end date
                End = periodEnd.Date.AddDays(1).AddMinutes(-1);
            }
        }

        /// <summary>
        /// GetEmployeePayDates compares these numbers as bytes with the employee's payprd code, so
        /// they must stay 1 to 4 in this order.
        /// </summary>
        public enum PeriodType
        {
            Weekly = 0x01,
            Biweekly = 0x02,
            Semimonthly = 0x03,
            Monthly = 0x04
        }

        /// <summary>
        /// Returns enum names for the enabled schedules in weekly, biweekly, semimonthly, monthly
        /// order; null settings give an empty list.
        /// </summary>
        public static List<string> GetPayPeriodTypes(Settings settings)
        {
            var payPeriodTypes = new List<string>();

            if (settings == null) return payPeriodTypes;

            if (settings.hasWeeklyPeriods)
                payPeriodTypes.Add(PeriodType.Weekly.ToString());

            if (settings.hasBiweeklyPeriods)
                payPeriodTypes.Add(PeriodType.Biweekly.ToString());

            if (settings.hasSemimonthlyPeriods)
                payPeriodTypes.Add(PeriodType.Semimonthly.ToString());

            if (settings.hasMonthlyPeriods)
                payPeriodTypes.Add(PeriodType.Monthly.ToString());

            return payPeriodTypes;

        }

        /// <summary>
        /// A periodType outside the four cases leaves the list empty. The tuples keep the builder's
        /// newest-first order and its 23:59 end times.
        /// </summary>
        public static List<Tuple<DateTime, DateTime>> GetPayPeriods(PeriodType periodType, Settings settings)
        {
            var tuples = new List<Tuple<DateTime, DateTime>>();

            List<PayPeriod> payPeriods = new List<PayPeriod>();
            switch (periodType)
            {
                case PeriodType.Weekly:
                    payPeriods = GetWeeklyPayPeriods(settings);
                    break;
                case PeriodType.Biweekly:
                    payPeriods = GetBiweeklyPayPeriods(settings);
                    break;
                case PeriodType.Semimonthly:
                    payPeriods = GetSemimonthlyPayPeriods(settings);
                    break;
                case PeriodType.Monthly:
                    payPeriods = GetMonthlyPayPeriods(settings);
                    break;
            }

            foreach (var payPeriod in payPeriods)
            {
                tuples.Add(new Tuple<DateTime, DateTime>(payPeriod.Start, payPeriod.End));
            }

            return tuples;
        }

        #region Private Members

        #region Get Pay Periods

        private static List<PayPeriod> GetWeeklyPayPeriods(Settings settings)
        {
            List<PayPeriod> payPeriods = new List<PayPeriod>();

            if (settings == null || settings.endingDayForWeeklyPeriods == null)
                return payPeriods;

            // Moves today to the ending weekday of the same Sunday-based week and keeps the time
            // of day. On a Wednesday with Friday as the ending day this adds 2 days. With Monday
            // it subtracts 2, which lands before today, so the next check adds a week to reach
            // next Monday. The first period is therefore the one ending on or after today.
            var yearEnd = DateTime.Now.AddDays((int)settings.endingDayForWeeklyPeriods - (int)DateTime.Now.DayOfWeek);

            if (yearEnd.Date < DateTime.Now.Date)
                yearEnd = yearEnd.AddDays(7);

            payPeriods.Add(new PayPeriod(PeriodType.Weekly, yearEnd.AddDays(-6.0), yearEnd));

            var periodStart = new DateTime(DateTime.Now.Year, 1, 1);

            // Steps back a week per pass, adding older periods after newer ones, until an end date
            // reaches the start of 1 January. The last one added ends no later than 1 January and
            // can lie in the previous year.
            while (yearEnd > periodStart)
            {
                yearEnd = yearEnd.AddDays(-7);
                payPeriods.Add(new PayPeriod(PeriodType.Weekly, yearEnd.AddDays(-6.0), yearEnd));
            }

            return payPeriods;
        }

        /// <summary>
        /// The configured date is the end of the first biweekly period, whose start is 13 days
        /// earlier.
        /// </summary>
        private static List<PayPeriod> GetBiweeklyPayPeriods(Settings settings)
        {
            List<PayPeriod> payPeriods = new List<PayPeriod>();

            if (settings == null || settings.firstPayPeriodOfYearForBiweeklyPeriods == null)
                return payPeriods;

            var payPeriodEndDate = settings.firstPayPeriodOfYearForBiweeklyPeriods.Value;

            // If even that first period starts after today, there is nothing yet to return.
            if (payPeriodEndDate.AddDays(-13) > DateTime.Now.Date)
                return payPeriods;

            payPeriods.Add(new PayPeriod(PeriodType.Biweekly, payPeriodEndDate.AddDays(-13.0), payPeriodEndDate));


            // Moves forward 14 days at a time until a period ends on or after today, inserting
            // each at the front so the list is newest first. For a first end of 12 January and
            // today 3 February the list is 27 Jan–9 Feb, 13–26 Jan, 30 Dec–12 Jan. It always
            // reaches back to the configured date, whatever its year.
            while (payPeriodEndDate.Date < DateTime.Now.Date)
            {
                payPeriodEndDate = payPeriodEndDate.AddDays(14);
                payPeriods.Insert(0, new PayPeriod(PeriodType.Biweekly, payPeriodEndDate.AddDays(-13.0), payPeriodEndDate));
            }

            return payPeriods;
        }

        /// <summary>
        /// Builds periods split at two end days each month, starting with the period for today and
        /// then stepping back to the start of the year.
        /// </summary>
        private static List<PayPeriod> GetSemimonthlyPayPeriods(Settings settings)
        {
            List<PayPeriod> payPeriods = new List<PayPeriod>();

            if (settings == null)
                return payPeriods;

            DateTime periodStart;
            DateTime periodEnd;

            #region find first period
            // A second end day above 27 is taken as the last day of the month, whatever the
            // month's length.
            if (settings.endingDayOfMonthForSecondSemimonthlyPeriods > 27) // end of month
            {
                if (DateTime.Now.Day < settings.endingDayOfMonthForFirstSemimonthlyPeriods)
                {
                    periodEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, settings.endingDayOfMonthForFirstSemimonthlyPeriods);
                    periodStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                }
                else
                {
                    // Adding the month number to 31 December of last year gives this month's last
                    // day, because AddMonths clamps to the month's length: month 2 gives 28 or 29
                    // February, and month 4 gives 30 April. With first end day 15 and today 20
                    // March, this builds 16–31 March.
                    periodEnd = new DateTime(DateTime.Now.Year - 1, 12, 31).AddMonths(DateTime.Now.Month);
                    periodStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, settings.endingDayOfMonthForFirstSemimonthlyPeriods);
                    periodStart = periodStart.AddDays(1);
                }
            }
            else // define period by specific days of month
            {
                // With fixed days such as 10 and 25: on 27 March the period is 26 March–10 April,
                // on 5 March it is 26 February–10 March, and on 18 March it is 11–25 March.
                if (DateTime.Now.Day > settings.endingDayOfMonthForSecondSemimonthlyPeriods) // close the period that just passed date
                {
                    periodEnd = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, settings.endingDayOfMonthForFirstSemimonthlyPeriods)).AddMonths(1);
                    periodStart = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, settings.endingDayOfMonthForSecondSemimonthlyPeriods)).AddDays(1);
                }
                else // find the period that this date is within 
                {
                    if (DateTime.Now.Day < settings.endingDayOfMonthForFirstSemimonthlyPeriods)
                    {
                        periodEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, settings.endingDayOfMonthForFirstSemimonthlyPeriods);
                        periodStart = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, settings.endingDayOfMonthForSecondSemimonthlyPeriods)).AddMonths(-1);
                        periodStart = periodStart.AddDays(1);
                    }
                    else
                    {
                        periodEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, settings.endingDayOfMonthForSecondSemimonthlyPeriods);
                        periodStart = (new DateTime(DateTime.Now.Year, DateTime.Now.Month, settings.endingDayOfMonthForFirstSemimonthlyPeriods)).AddDays(1);
                    }
                }
            }

            // End dates are right before midnight of day prior to end date

            payPeriods.Add(new PayPeriod(PeriodType.Semimonthly, periodStart, periodEnd));

            #endregion find first period
            #region find subsequent periods

            // Stepping back stops once an end date is on or before 1 January, so the last period
            // added may lie in the previous year.
            var yearStart = new DateTime(DateTime.Now.Year, 1, 1);

            while (periodEnd.Date > yearStart.Date)
            {
                if (settings.endingDayOfMonthForSecondSemimonthlyPeriods > 27)
                {
                    // In month-end mode the periods alternate. A first-half end steps back to the
                    // previous month's last day, and a month-end steps back to the first end day
                    // of the same month. From 1–15 March the next period is 16–28 or 29 February.
                    if (periodEnd.Day == settings.endingDayOfMonthForFirstSemimonthlyPeriods)
                    {
                        // Adding periodEnd.Month - 1 months to last 31 December gives the last day
                        // of the month before periodEnd; for January it stays 31 December.
                        periodEnd = (new DateTime(DateTime.Now.Year - 1, 12, 31)).AddMonths(periodEnd.Month - 1);
                        periodStart = new DateTime(periodEnd.Year, periodEnd.Month, settings.endingDayOfMonthForFirstSemimonthlyPeriods);
                        periodStart = periodStart.AddDays(1);
                    }
                    else // set the two dates representing the real semi-monthly dates for this end date
                    {
                        periodEnd = new DateTime(periodEnd.Year, periodEnd.Month, settings.endingDayOfMonthForFirstSemimonthlyPeriods);
                        periodStart = new DateTime(periodEnd.Year, periodEnd.Month, 1);
                    }
                }
                else
                {
                    // The new end is the day before the current start, and the new start is one
                    // month before the day after the old end. From 11–25 March this gives 26
                    // February–10 March, then 11–25 February.
                    var previousEnd = periodEnd;
                    periodEnd = periodStart.AddDays(-1);
                    periodStart = (previousEnd.AddDays(1)).AddMonths(-1);
                }

                payPeriods.Add(new PayPeriod(PeriodType.Semimonthly, periodStart, periodEnd));
            }

            #endregion

            return payPeriods;

        }

        private static List<PayPeriod> GetMonthlyPayPeriods(Settings settings)
        {
            List<PayPeriod> payPeriods = new List<PayPeriod>();
            if (settings == null)
                return payPeriods;

            DateTime periodEnd;
            DateTime yearStart;

            // An end day above 27 means the last day of each month, found by adding this month's
            // number to 31 December of last year. Otherwise today moves to that day of the current
            // month, keeping the time.
            if (settings.endingDayOfMonthForMonthlyPeriods > 27)
            {
                periodEnd = (new DateTime(DateTime.Now.Year - 1, 12, 31)).AddMonths(DateTime.Now.Month);
            }
            else
                periodEnd = DateTime.Now.AddDays(settings.endingDayOfMonthForMonthlyPeriods - DateTime.Now.Day);

            // This compares dates only, so a period ending today stays the current period and
            // only a period that already ended rolls forward one month.
            if (periodEnd.Date < DateTime.Now.Date)
                periodEnd = periodEnd.AddMonths(1);

            // Start is one month before the day after the end: an end of 15 April starts on 16
            // March, and an end of 28 February starts on 1 February.
            payPeriods.Add(new PayPeriod(PeriodType.Monthly, (periodEnd.AddDays(1)).AddMonths(-1), periodEnd));

            // Back-stepping stops at 25 January rather than 1 January, so the oldest period added
            // ends on or before 25 January. With end day 15 that is 16 December–15 January.
            yearStart = new DateTime(DateTime.Now.Year, 1, 25);

            // Each earlier end is worked out from the first end with a growing negative offset,
            // not from the previous end. In month-end mode, counting from 31 December keeps each
            // month's last day, whereas stepping back one month from 28 February would stay on the
            // 28th.
            int monthsApart = 0;
            var currentPeriodEnd = periodEnd;

            while (currentPeriodEnd.Date > yearStart.Date)
            {
                monthsApart--;
                if (settings.endingDayOfMonthForMonthlyPeriods > 27)
                {
                    currentPeriodEnd = (new DateTime(DateTime.Now.Year - 1, 12, 31)).AddMonths(DateTime.Now.Month + monthsApart);
                }
                else
                    currentPeriodEnd = periodEnd.AddMonths(monthsApart);

                payPeriods.Add(new PayPeriod(PeriodType.Monthly, (currentPeriodEnd.AddDays(1)).AddMonths(-1), currentPeriodEnd));
            }

            return payPeriods;
        }

        #endregion Get Pay Periods

        #region Get Current Pay Period

        public static List<PayPeriod> GetCurrentPayPeriods(Settings settings)
        {
            return GetCurrentPayPeriods(settings, DateTime.Now.Date);
        }
        /// <summary>
        /// Returns one entry per enabled schedule, in weekly, biweekly, semimonthly, monthly order,
        /// with null where none of that schedule's periods contains effectiveDate. The lists are
        /// built around today, so an effectiveDate before the current year's span or after today's
        /// periods gives null. An effectiveDate with a time later than 23:59 misses the period of
        /// its own day.
        /// </summary>
        public static List<PayPeriod> GetCurrentPayPeriods(Settings settings, DateTime effectiveDate)
        {
            List<PayPeriod> currentPayPeriods = new List<PayPeriod>();

            if (settings == null) return currentPayPeriods;

            if (settings.hasWeeklyPeriods)
            {
                var payPeriods = GetWeeklyPayPeriods(settings);
                PayPeriod payPeriod = payPeriods.Find(x => x.Start <= effectiveDate && x.End >= effectiveDate);
                currentPayPeriods.Add(payPeriod);

            }

            if (settings.hasBiweeklyPeriods)
            {
                var payPeriods = GetBiweeklyPayPeriods(settings);
                PayPeriod payPeriod = payPeriods.Find(x => x.Start <= effectiveDate && x.End >= effectiveDate);
                currentPayPeriods.Add(payPeriod);
            }

            if (settings.hasSemimonthlyPeriods)
            {
                var payPeriods = GetSemimonthlyPayPeriods(settings);
                PayPeriod payPeriod = payPeriods.Find(x => x.Start <= effectiveDate && x.End >= effectiveDate);
                currentPayPeriods.Add(payPeriod);
            }

            if (settings.hasMonthlyPeriods)
            {
                var payPeriods = GetMonthlyPayPeriods(settings);
                PayPeriod payPeriod = payPeriods.Find(x => x.Start <= effectiveDate && x.End >= effectiveDate);
                currentPayPeriods.Add(payPeriod);
            }

            return currentPayPeriods;
        }

        #endregion

        #region Get Previous Pay Period

        /// <summary>
        /// Find runs over newest-first lists, so for each enabled schedule it takes the most recent
        /// period whose 23:59 End is before today's midnight: a period ending yesterday counts, and
        /// one ending today does not. Null is added when no such period exists, as for biweekly
        /// while only its first period exists.
        /// </summary>
        public static List<PayPeriod> GetLastCompletedPayPeriods(Settings settings)
        {
            List<PayPeriod> previousPayPeriod = new List<PayPeriod>();

            if (settings == null) return previousPayPeriod;

            if (settings.hasWeeklyPeriods)
            {
                var payPeriods = GetWeeklyPayPeriods(settings);
                PayPeriod payPeriod = payPeriods.Find(x => x.End < DateTime.Now.Date);
                previousPayPeriod.Add(payPeriod);
            }

            if (settings.hasBiweeklyPeriods)
            {
                var payPeriods = GetBiweeklyPayPeriods(settings);
                PayPeriod payPeriod = payPeriods.Find(x => x.End < DateTime.Now.Date);
                previousPayPeriod.Add(payPeriod);
            }

            if (settings.hasSemimonthlyPeriods)
            {
                var payPeriods = GetSemimonthlyPayPeriods(settings);
                PayPeriod payPeriod = payPeriods.Find(x => x.End < DateTime.Now.Date);
                previousPayPeriod.Add(payPeriod);
            }

            if (settings.hasMonthlyPeriods)
            {
                var payPeriods = GetMonthlyPayPeriods(settings);
                PayPeriod payPeriod = payPeriods.Find(x => x.End < DateTime.Now.Date); // pick first pay period before the current date
                previousPayPeriod.Add(payPeriod);
            }

            return previousPayPeriod;
        }

        #endregion

        #endregion
    }
}
