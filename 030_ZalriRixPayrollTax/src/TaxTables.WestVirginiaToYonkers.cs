/*
 * Computes per-pay-period state or city income tax withholding for West Virginia (older bracket
 * table), Wisconsin and Yonkers. Each method annualizes gross pay by multiplying by the number of
 * pay periods, subtracts allowance or deduction amounts, applies a bracket formula and divides the
 * annual tax back by the pay periods. The methods share no state. The Yonkers resident path calls
 * NewYork and takes a fraction of its result. Marital status arrives as an int and is compared
 * against MilitaryMaritialStatus values converted with Convert.ToInt32.
 */
using System;

namespace ZalriRix.PayrollTax
{
    internal partial class TaxTables
    {
        #region WestVirginia

        // WV Income Tax Withholding Tables and Guide revised 01/2014

        // Former Tax Tables for Wage Bracket Tables before Jan 2014
        internal static decimal WestVirginia_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal WestVirginiaTax = decimal.Zero;
            decimal annualIncome = grossPay * annualNumberPayPeriods;
            // Each allowance removes 2000 of annual income; a large count can make income
            // negative, which yields a negative bracket tax that is zeroed below.
            annualIncome = annualIncome - (numberStateAllowances * 2000);

            // Method for Married
            if (maritalStatus == Convert.ToInt32(MilitaryMaritialStatus.Married) ||
                maritalStatus == Convert.ToInt32(MilitaryMaritialStatus.MarriedHeadOfHousehold))
            {
                // Each base amount is the tax at the top of the lower bracket: 7500 × 0.0222 =
                // 166.50, then 166.50 + 11250 × 0.0296 = 499.50.
                if (annualIncome <= 7500)
                {
                    WestVirginiaTax = annualIncome * 0.0222M;
                }
                else if (annualIncome <= 18750)
                {
                    WestVirginiaTax = 166.50M + ((annualIncome - 7500) * 0.0296M);
                }
                else if (annualIncome <= 30000)
                {
                    WestVirginiaTax = 499.50M + ((annualIncome - 18750) * 0.0333M);
                }
                else if (annualIncome <= 45000)
                {
                    WestVirginiaTax = 874.13M + ((annualIncome - 30000) * 0.0444M);
                }
                else
                {
                    WestVirginiaTax = 1540.13M + ((annualIncome - 45000) * 0.0482M);
                }
            }
            // Method for Single, Head of Household, or Estate
            else if (maritalStatus == Convert.ToInt32(MilitaryMaritialStatus.Single) ||
                     maritalStatus == Convert.ToInt32(MilitaryMaritialStatus.HeadOfHousehold) ||
                     maritalStatus == Convert.ToInt32(MilitaryMaritialStatus.Estate))
            {
                // A status outside both lists skips every branch, so the tax stays zero and the
                // method returns 0.
                if (annualIncome <= 10000)
                {
                    WestVirginiaTax = annualIncome * 0.0222M;
                }
                else if (annualIncome <= 25000)
                {
                    WestVirginiaTax = 222.0M + ((annualIncome - 10000) * 0.0296M);
                }
                else if (annualIncome <= 40000)
                {
                    WestVirginiaTax = 666.0M + ((annualIncome - 25000) * 0.0333M);
                }
                else if (annualIncome <= 60000)
                {
                    WestVirginiaTax = 1165.50M + ((annualIncome - 40000) * 0.0444M);
                }
                else
                {
                    WestVirginiaTax = 2053.50M + ((annualIncome - 60000) * 0.0482M);
                }
            }

            // Worked example: single, 1 allowance, 1000 per period over 26 periods gives 24000
            // annual income and 222 + 14000 × 0.0296 = 636.40 annual tax, which is 24.48 per
            // period and rounds to 24.
            if (WestVirginiaTax > 0)
            {
                // Note: rounded to the nearest whole dollar
                WestVirginiaTax = PayrollTaxes.RoundNumber(WestVirginiaTax / annualNumberPayPeriods , 0);
            }
            else
            {
                WestVirginiaTax = 0.00M;
            }

            return WestVirginiaTax;
        }
        #endregion

        #region Wisconsin

        internal static decimal Wisconsin(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal WisconsinTax = decimal.Zero;

            decimal annualIncome = grossPay * annualNumberPayPeriods;
            decimal itemizedDeduction = 0;
            // Method for Married
            if (maritalStatus == Convert.ToInt32(MilitaryMaritialStatus.Married))
            {
                // The deduction phases out linearly and reaches exactly zero at the upper bound:
                // 9461 − 0.20 × (73032 − 25727) = 0. Above the bound it stays at its initial 0.
                if (annualIncome < 25727.00M)
                {
                    itemizedDeduction = 9461.00M;
                }
                else if (annualIncome < 73032.00M)
                {
                    itemizedDeduction = 9461.00M - (0.20M * (annualIncome - 25727.00M));
                }
            }
            else
            {
                // Every status other than Married, including unknown values, uses this single
                // schedule, which also hits zero at its bound: 6702 − 0.12 × 55850 = 0.
                if (annualIncome < 17780.00M)
                {
                    itemizedDeduction = 6702.00M;
                }
                else if (annualIncome < 73630.00M)
                {
                    itemizedDeduction = 6702.00M - (0.12M * (annualIncome - 17780.00M));
                }
            }
            annualIncome = annualIncome - itemizedDeduction;

            // Allowances are subtracted after the deduction, at 400 each.
            annualIncome = annualIncome - (numberStateAllowances * 400);

            if (annualIncome <= 12760.00M)
            {
                WisconsinTax = annualIncome * 0.0354M;
            }
            else if (annualIncome <= 25520.00M)
            {
                // 451.70 is the first bracket's full tax, 12760 × 0.0354, rounded to cents.
                WisconsinTax = 451.70M + ((annualIncome - 12760.00M) * 0.0465M);
            }
            else if (annualIncome <= 280950.00M)
            {
                WisconsinTax = 1045.04M + ((annualIncome - 25520.00M) * 0.0530M);
            }
            else
            {
                WisconsinTax = 14582.83M + ((annualIncome - 280950.00M) * 0.0765M);
            }

            if (WisconsinTax > 0)
            {
                // Unlike the West Virginia method, the per-period amount is returned without
                // rounding.
                WisconsinTax /= annualNumberPayPeriods;
            }
            else
            {
                WisconsinTax = 0.00M;
            }
            return WisconsinTax;
        }
        #endregion

        #region NewYork

        internal static decimal YonkersCity(bool isResident, decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal Tax = decimal.Zero;
            decimal additionalDeduction = decimal.Zero;
            if (isResident)
            {
                Tax = NewYork(grossPay, annualNumberPayPeriods, maritalStatus, numberStateAllowances);
                // 16.75% multiplier x Standard Tax
                Tax *= 0.1675M;
            }
            else if (!isResident)
            {
                // Nonresidents are taxed on annualized wages at a flat 0.5% after a wage-dependent
                // deduction.
                decimal annualWages = (grossPay * annualNumberPayPeriods);

                if (annualWages < 4000)
                {
                    Tax = 0;
                }
                else
                {
                    // Example: 15000 annual wages take the 2000 deduction, giving 13000 × 0.005 =
                    // 65 per year.
                    if (annualWages <= 10000)
                        additionalDeduction = 3000.00M;
                    else if (annualWages <= 20000)
                        additionalDeduction = 2000.00M;
                    else if (annualWages <= 30000)
                        additionalDeduction = 1000.00M;
                    else
                        additionalDeduction = 0.00M;

                    Tax = (annualWages - additionalDeduction) * 0.005M;
                }
                // Only the nonresident amount is divided here; the resident amount comes from
                // NewYork, which takes the same per-period inputs.
                Tax /= annualNumberPayPeriods;
            }
            // Both branches are rounded to cents here.
            return PayrollTaxes.RoundNumber(Tax, 2);
        }
        #endregion
    }
}
