using Xunit;
using ZalriRix.BusinessLogic;

namespace BusinessLogic.Tests
{
    /// <summary>
    /// CPP/QPP age rules: contributions run from the month after the 18th birthday; CPP ends
    /// with the month of the 70th birthday, QPP has no upper age.
    /// </summary>
    public class PayrollCppTests
    {
        [Fact]
        public void CppMaximumIsProratedInTheYearOfTheEighteenthBirthday()
        {
            // Born September 2006: 18 in September 2024, so October to December count.
            Assert.Equal(300m, Payroll.ApplicableMaximumAmountForCPP(1200m, "09/15/2006", 2024, false));
            Assert.Equal(1200m, Payroll.ApplicableMaximumAmountForCPP(1200m, "09/15/2006", 2025, false));
            Assert.Equal(0m, Payroll.ApplicableMaximumAmountForCPP(1200m, "09/15/2006", 2023, false));
        }

        [Fact]
        public void CppMaximumEndsWithTheSeventiethBirthdayButQppDoesNot()
        {
            // Born March 1955: 70 in March 2025, so January to March count for CPP.
            Assert.Equal(300m, Payroll.ApplicableMaximumAmountForCPP(1200m, "03/10/1955", 2025, false));
            Assert.Equal(0m, Payroll.ApplicableMaximumAmountForCPP(1200m, "03/10/1955", 2026, false));
            Assert.Equal(1200m, Payroll.ApplicableMaximumAmountForCPP(1200m, "03/10/1955", 2025, true));
            Assert.Equal(1200m, Payroll.ApplicableMaximumAmountForCPP(1200m, "03/10/1955", 2026, true));
            // No birth date: the whole maximum.
            Assert.Equal(1200m, Payroll.ApplicableMaximumAmountForCPP(1200m, "", 2025, false));
        }

        [Fact]
        public void WagesAreExcludedOutsideTheContributingMonths()
        {
            // 18 in September 2024: September's cheque is excluded, October's is not.
            Assert.True(Payroll.AreWagesExcludedFromCPPEarnings("09/15/2006", "09/30/2024", false));
            Assert.False(Payroll.AreWagesExcludedFromCPPEarnings("09/15/2006", "10/15/2024", false));
            Assert.True(Payroll.AreWagesExcludedFromCPPEarnings("09/15/2006", "12/31/2023", true));

            // 70 in March 2025: March is still in, April is out for CPP only.
            Assert.False(Payroll.AreWagesExcludedFromCPPEarnings("03/10/1955", "03/31/2025", false));
            Assert.True(Payroll.AreWagesExcludedFromCPPEarnings("03/10/1955", "04/15/2025", false));
            Assert.False(Payroll.AreWagesExcludedFromCPPEarnings("03/10/1955", "04/15/2025", true));

            Assert.False(Payroll.AreWagesExcludedFromCPPEarnings("", "04/15/2025", false));
        }
    }
}
