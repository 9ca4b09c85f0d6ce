using Xunit;
using ZalriRix.DateUtilities;
using ZalriRix.PayrollTax;

namespace Base.Tests
{
    public class PayrollTaxTests
    {
        private static PayrollTaxes UsTaxes()
        {
            MBDate.SetDateFormat("US");
            var taxes = new PayrollTaxes();
            taxes.Init("FUZZYSAUSAGE");
            return taxes;
        }

        [Fact]
        public void FederalWithholdingForOneBiweeklyPay()
        {
            // 2,000 x 26 = 52,000 less the 8,600 single deduction = 43,400;
            // 1,240 + (43,400 - 19,900) x 12% = 4,060 a year, 156.15 a pay.
            decimal tax = UsTaxes().ComputeFederalTax("01/16/2026", 1, 2000m, 0m, 26, 1, 0, 0m, 1, false, 0m, 0m, 0m, 0m);

            Assert.Equal(156.15m, tax);
        }

        [Fact]
        public void StateWithholdingForOneBiweeklyPay()
        {
            // Wisconsin, married, one allowance: 52,000 less 4,206.40 deduction and 400 = 47,393.60;
            // 1,045.04 + (47,393.60 - 25,520) x 5.30% = 2,204.34 a year, 84.78 a pay.
            decimal tax = UsTaxes().ComputeStateTax("01/16/2026", 1, "WI", 2000m, 0m, 0m, 0m, 0m, 26, 2, 1, 0, 0m, 0, 1m, 0, 0m);

            Assert.Equal(84.78m, tax);
        }

        [Fact]
        public void NebraskaPreviousYearLowPayRetakesThePreviousTable()
        {
            // 2025, single, two allowances: 500 x 26 = 13,000 less 4,720 gives 4.98 a pay, under 1.5% of pay, so the
            // previous table runs again with one allowance: 71.64 + (10,640 - 6,480) x 3.22% = 205.59 a year, half a pay 3.95.
            decimal tax = UsTaxes().ComputeStateTax("01/16/2025", 1, "NE", 500m, 0m, 0m, 0m, 0m, 26, 1, 2, 0, 0m, 0, 1m, 0, 0m);

            Assert.Equal(3.95m, tax);
        }

        [Fact]
        public void OhioWithholdingInTheMiddleBand()
        {
            // 2,000 x 26 = 52,000: 462.39 + (52,000 - 26,050) x 2.99% = 1,238.30 a year, 47.63 a pay.
            decimal tax = UsTaxes().ComputeStateTax("01/16/2026", 1, "OH", 2000m, 0m, 0m, 0m, 0m, 26, 1, 0, 0, 0m, 0, 1m, 0, 0m);

            Assert.Equal(47.63m, tax);
        }

        [Fact]
        public void RhodeIslandAllowancesAboveLowPayWithholdNothing()
        {
            // 100 x 52 = 5,200 less ten allowances of 1,000 is below zero.
            decimal tax = UsTaxes().ComputeStateTax("01/16/2026", 1, "RI", 100m, 0m, 0m, 0m, 0m, 52, 1, 10, 0, 0m, 0, 1m, 0, 0m);

            Assert.Equal(0m, tax);
        }

        [Fact]
        public void ArkansasPreviousYearAllowanceJustBelowTheTopBand()
        {
            // 2025: 8,300 x 12 = 99,600 less 2,410 = 97,190; allowance 187.40 - 5 x 10 = 137.40;
            // 97,190 x 3.9% - 137.40 = 3,653 a year, 304.42 a pay.
            decimal tax = UsTaxes().ComputeStateTax("01/16/2025", 1, "AR", 8300m, 0m, 0m, 0m, 0m, 12, 1, 0, 0, 0m, 0, 1m, 0, 0m);

            Assert.Equal(304.42m, tax);
        }

        [Fact]
        public void CanadianIncomeTaxForOneBiweeklyPay()
        {
            var taxes = new PayrollTaxes_Canada();
            taxes.Init("FUZZYSAUSAGE");

            // Alberta, claim codes 1, no CPP or EI this pay: A = 2,000 x 26 = 52,000.
            // Federal: 14% x 52,000 - 14% x 16,452 - 14% x 1,501 = 4,766.58 a year, 183.33 a pay.
            // Alberta: 8% x 52,000 - 8% x 22,769 = 2,338.48 a year, 89.94 a pay.
            decimal federalTax, provincialTax;
            taxes.ComputeIncomeTaxes(26, 2000m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m,
                1, 1, 0, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, "AB",
                out federalTax, out provincialTax);

            Assert.Equal(183.33m, federalTax);
            Assert.Equal(89.94m, provincialTax);
        }
    }
}
