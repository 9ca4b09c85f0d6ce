/*
 * Checks MBDate's date and time routines: SetDateFormat picks month-first ("US") or day-first
 * ("CA") reading, and FormatDate, GetMonthValue and the Date2Num/Num2Date round trip all follow
 * it. Each test that depends on the format sets it first instead of relying on another test's
 * setting.
 */
using Xunit;
using ZalriRix.DateUtilities;

namespace Base.Tests
{
    public class DateUtilitiesTests
    {
        [Fact]
        public void UsSettingReadsAndWritesMonthFirst()
        {
            MBDate.SetDateFormat("US");

            Assert.Equal("03/14/2021", MBDate.FormatDate("3-14-2021"));
            // Read month-first, "14-3-2021" has month 14, so no date is made and the answer is
            // empty.
            Assert.Equal("", MBDate.FormatDate("14-3-2021"));
            Assert.Equal(3, MBDate.GetMonthValue("03/04/2021"));
            Assert.Equal("03/04/2021", MBDate.Num2Date(MBDate.Date2Num("03/04/2021")));
        }

        [Fact]
        public void CanadianSettingReadsAndWritesDayFirst()
        {
            MBDate.SetDateFormat("CA");

            Assert.Equal("14/03/2021", MBDate.FormatDate("14.3.2021"));
            Assert.Equal("", MBDate.FormatDate("3-14-2021"));
            // Day-first, "03/04/2021" is 3 April, so the month is 4.
            Assert.Equal(4, MBDate.GetMonthValue("03/04/2021"));
            Assert.Equal("03/04/2021", MBDate.Num2Date(MBDate.Date2Num("03/04/2021")));
        }

        [Fact]
        public void TimesWithMeridiemParseOrGiveNone()
        {
            Assert.Equal(new System.TimeSpan(21, 30, 0), MBDate.GetTimeFromString("09:30 PM"));
            // Without minutes, GetTimeFromString gives null, yet Dte_Tim_Val below takes "3PM" as
            // 15.
            Assert.Null(MBDate.GetTimeFromString("9PM"));
        }

        [Fact]
        public void ABareHourWithMeridiemKeepsItsHour()
        {
            Assert.Equal(15m, MBDate.Dte_Tim_Val("3PM"));
            Assert.Equal(9m, MBDate.Dte_Tim_Val("9AM"));
        }

        [Fact]
        public void ReversedDatesOrderAsTheDates()
        {
            MBDate.SetDateFormat("US");

            // The result is year, month, day as one integer, so comparing the numbers orders the
            // dates.
            Assert.Equal(20210314, MBDate.ReverseDate("03/14/2021"));
            Assert.True(MBDate.ReverseDate("01/31/2021") < MBDate.ReverseDate("02/01/2021"));
        }
    }
}
