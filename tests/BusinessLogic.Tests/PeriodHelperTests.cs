/*
 * Checks PeriodHelper's period and fiscal-year date arithmetic, and the mapping of stored period
 * status codes to posting status. The date tests take only a preset LedgerProps.FiscalYearEnd as
 * input. Each test sets that static value itself, because it is shared by every test. The
 * LedgerProps collection attribute keeps xUnit from running these tests in parallel with others in
 * that collection.
 */
using System;
using NorveTor.SQL;
using Xunit;
using ZalriRix.BusinessLogic;

namespace BusinessLogic.Tests
{
    /// <summary>
    /// Period and fiscal-year arithmetic. The fiscal year end is preset in LedgerProps, so no
    /// server is asked for it and the transaction is never used.
    /// </summary>
    [Collection("LedgerProps")]
    public class PeriodHelperTests
    {
        private static readonly Transaction NoServer = null;

        [Fact]
        public void PeriodsCountBackFromTheFiscalYearEndMonth()
        {
            LedgerProps.FiscalYearEnd = "06/30/2014";

            // With a June 30 year end, fiscal 2015 starts in July 2014. Period 1 therefore falls
            // on July 30, 2014: the year-end day in the first month. Period 12 is the year end
            // itself.
            Assert.Equal(new DateTime(2014, 7, 30), PeriodHelper.GetCalendarDateForPeriod(NoServer, 2015, 1));
            Assert.Equal(new DateTime(2015, 6, 30), PeriodHelper.GetCalendarDateForPeriod(NoServer, 2015, 12));
            // Period 0 (the prior-year bucket) gives the fiscal year end itself.
            Assert.Equal(new DateTime(2015, 6, 30), PeriodHelper.GetCalendarDateForPeriod(NoServer, 2015, 0));
        }

        [Fact]
        public void PeriodNamesTheCalendarMonthOrPriorYear()
        {
            LedgerProps.FiscalYearEnd = "06/30/2014";

            // The expected text is built by formatting a DateTime rather than written as a
            // literal, so the month abbreviation follows the current culture just as the result
            // does.
            Assert.Equal(new DateTime(2014, 7, 1).ToString("MMM yyyy"), PeriodHelper.GetCalendarMonthAndYearForPeriod(NoServer, 2015, 1, true));
            Assert.Equal("Prior Year", PeriodHelper.GetCalendarMonthAndYearForPeriod(NoServer, 2015, 0, true));
        }

        [Fact]
        public void FebruaryYearEndFollowsLeapYears()
        {
            LedgerProps.FiscalYearEnd = "02/28/2015";

            // Only the month and day are taken from the preset year end, and the year is the one
            // asked for. February 28 becomes the 29th in a leap year such as 2024.
            Assert.Equal(new DateTime(2024, 2, 29), PeriodHelper.GetFiscalYearEndDateForYear(NoServer, 2024));
            Assert.Equal(new DateTime(2023, 2, 28), PeriodHelper.GetFiscalYearEndDateForYear(NoServer, 2023));
            // Century years are leap years only when divisible by 400.
            Assert.Equal(new DateTime(2100, 2, 28), PeriodHelper.GetFiscalYearEndDateForYear(NoServer, 2100));
            Assert.Equal(new DateTime(2000, 2, 29), PeriodHelper.GetFiscalYearEndDateForYear(NoServer, 2000));
        }

        [Fact]
        public void OtherYearEndsKeepTheirMonthAndDay()
        {
            LedgerProps.FiscalYearEnd = "09/30/2010";

            Assert.Equal(new DateTime(2031, 9, 30), PeriodHelper.GetFiscalYearEndDateForYear(NoServer, 2031));
        }

        [Fact]
        public void StoredPeriodStatusMapsToPostingStatus()
        {
            // Codes 1 and 2 have their own statuses. Every other code, including 0 and an unlisted
            // 7, is treated as Open.
            Assert.Equal(PeriodHelper.PeriodPostingStatus.Locked, PeriodHelper.GetPostingStatus(1));
            Assert.Equal(PeriodHelper.PeriodPostingStatus.Hidden, PeriodHelper.GetPostingStatus(2));
            Assert.Equal(PeriodHelper.PeriodPostingStatus.Open, PeriodHelper.GetPostingStatus(0));
            Assert.Equal(PeriodHelper.PeriodPostingStatus.Open, PeriodHelper.GetPostingStatus(7));
        }
    }
}
