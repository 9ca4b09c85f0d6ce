/*
 * Computes per-pay-period state income tax withholding for Oklahoma, Oregon, Pennsylvania, Puerto
 * Rico, Rhode Island, South Carolina, Utah, Vermont, Virginia and West Virginia. Almost every
 * method annualizes the period's gross pay by multiplying it by annualNumberPayPeriods, subtracts
 * allowance and deduction amounts, applies a bracket formula, and divides the annual tax back by
 * the number of periods. Pennsylvania is the exception: it applies a flat rate to the period's
 * gross. Each _PreviousTable method repeats its sibling's steps with older thresholds, rates and
 * allowance amounts. Oklahoma, Oregon and West Virginia pass the per-period result to
 * PayrollTaxes.RoundNumber with 0 digits, while the others return the unrounded quotient. No
 * fields are shared, so every result depends only on the arguments.
 */
using System; 
namespace ZalriRix.PayrollTax
{
    internal partial class TaxTables
    {
        /// <summary>
        /// Annualizes gross pay, takes 1000 off per state allowance, and applies a three-rate table
        /// picked by marital status group. Each band's base is the tax accumulated below it: 28.75
        /// = (11250 - 10100) * 0.025 and 109.25 = 28.75 + 2300 * 0.035. Example: 500 over 52
        /// periods with 1 allowance gives 26000 - 1000 = 25000, so 109.25 + 11450 * 0.045 = 624.50
        /// a year, about 12.01 per period before PayrollTaxes.RoundNumber.
        /// </summary>
        internal static decimal Oklahoma(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal OKTax = 0;
            decimal OKWithWholding;
            OKWithWholding = decimal.Zero;
            OKWithWholding = grossPay * annualNumberPayPeriods;
            // Enough allowances can push the annual amount below zero; it then falls in the first
            // band and yields no tax.
            OKWithWholding -= (numberStateAllowances * 1000);
            // Codes 1, 3 and 4 share the single thresholds, and 2 and 5 share the married ones,
            // which are exactly double. Any other code matches no case, so OKTax stays 0.
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    // The four bands are 0%, 2.5%, 3.5% and 4.5%, each applied to the excess over
                    // the band's lower bound.
                    if (OKWithWholding < 10100)
                        OKTax = 0;
                    else if (OKWithWholding < 11250)
                        OKTax = (OKWithWholding - 10100) * 0.025M;
                    else if (OKWithWholding < 13550)
                        OKTax = 28.75M + ((OKWithWholding - 11250) * 0.035M);
                    else
                        OKTax = 109.25M + ((OKWithWholding - 13550) * 0.045M);
                    break;
                case 2:
                case 5:
                    // The married bases follow the same pattern: 57.50 = 2300 * 0.025 and 218.50 =
                    // 57.50 + 4600 * 0.035.
                    if (OKWithWholding < 20200)
                        OKTax = 0;
                    else if (OKWithWholding < 22500)
                        OKTax = (OKWithWholding - 20200) * 0.025M;
                    else if (OKWithWholding < 27100)
                        OKTax = 57.50M + ((OKWithWholding - 22500) * 0.035M);
                    else
                        OKTax = 218.50M + ((OKWithWholding - 27100) * 0.045M);
                    break;
            }

            // The annual tax is divided only when it is positive, so zero or negative tax returns
            // 0. This also skips the division when annualNumberPayPeriods is 0, because the annual
            // amount is then zero or negative.
            if (OKTax > 0)
                OKTax = PayrollTaxes.RoundNumber(OKTax / annualNumberPayPeriods, 0);
            else
                OKTax = 0;

            return OKTax;
        }

        /// <summary>
        /// Follows the same annualizing, 1000-per-allowance reduction, status grouping and rounding
        /// as Oklahoma, but the table has six bands. They start at 6350 (single group) or 12700
        /// (married group), and the rates rise from 0.25% to 4.75%.
        /// </summary>
        internal static decimal Oklahoma_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal OKTax = 0;
            decimal OKWithWholding;
            OKWithWholding = decimal.Zero;
            OKWithWholding = grossPay * annualNumberPayPeriods;
            OKWithWholding -= (numberStateAllowances * 1000);
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    // Each base is roughly the tax accumulated up to that band's lower bound, for
                    // example 2.5 = 1000 * 0.0025 and 13.75 = 2.5 + 1500 * 0.0075.
                    if (OKWithWholding < 6350)
                        OKTax = 0;
                    else if (OKWithWholding < 7350)
                        OKTax = (OKWithWholding - 6350) * 0.0025M;
                    else if (OKWithWholding < 8850)
                        OKTax = 2.5M + ((OKWithWholding - 7350) * 0.0075M);
                    else if (OKWithWholding < 10100)
                        OKTax = 13.75M + ((OKWithWholding - 8850) * 0.0175M);
                    else if (OKWithWholding < 11250)
                        OKTax = 35.63M + ((OKWithWholding - 10100) * 0.0275M);
                    else if (OKWithWholding < 13550)
                        OKTax = 67.25M + ((OKWithWholding - 11250) * 0.0375M);
                    else
                        OKTax = 153.50M + ((OKWithWholding - 13550) * 0.0475M);
                    break;
                case 2:
                case 5:
                    // The married limits are double the single ones, and the bases follow the same
                    // pattern, starting with 5 = 2000 * 0.0025.
                    if (OKWithWholding < 12700)
                        OKTax = 0;
                    else if (OKWithWholding < 14700)
                        OKTax = (OKWithWholding - 12700) * 0.0025M;
                    else if (OKWithWholding < 17700)
                        OKTax = 5M + ((OKWithWholding - 14700) * 0.0075M);
                    else if (OKWithWholding < 20200)
                        OKTax = 27.50M + ((OKWithWholding - 17700) * 0.0175M);
                    else if (OKWithWholding < 22500)
                        OKTax = 71.25M + ((OKWithWholding - 20200) * 0.0275M);
                    else if (OKWithWholding < 27100)
                        OKTax = 134.50M + ((OKWithWholding - 22500) * 0.0375M);
                    else
                        OKTax = 307 + ((OKWithWholding - 27100) * 0.0475M);
                    break;
            }

            if (OKTax > 0)
                OKTax = PayrollTaxes.RoundNumber(OKTax / annualNumberPayPeriods, 0);
            else
                OKTax = 0;

            return OKTax;
        }

        /// <summary>
        /// Annualizes gross pay and subtracts annual federal withholding, capped by a phase-out
        /// table, plus a band exemption. It then takes one of three paths: a Metro SHS amount, a
        /// Multnomah PFA amount, or state tax from one of two tables chosen by annual pay. The
        /// state path subtracts 263 per allowance and rounds the per-period result. If both flags
        /// are true, the Metro SHS branch runs, because it is tested first.
        /// </summary>
        internal static decimal Oregon(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, decimal federalWithholding, bool isComputingMetroSHS = false, bool isComputingMultnomahPFA = false)
        {
            // Overriding the arguments affects every later step: status 2 selects band 2, table
            // multiplier 2, the 5820 exemption and the 200000 allowance limit.
            if (isComputingMetroSHS || isComputingMultnomahPFA)
                // Oregon withholding tables don't exist for Metro SHS & Multnomah PFA; use Married with no withholding allowances
            {
                maritalStatus = 2;
                numberStateAllowances = 0;
            }

            decimal TaxableIncome = decimal.Zero;
            decimal AnnualAllowance = decimal.Zero;
            decimal AnnualIncomeAfterAdjustments = decimal.Zero;
            decimal MaxFederalDiscount = decimal.Zero;
            decimal AllowanceCount = decimal.Zero;
            decimal Tax = decimal.Zero;
            int TaxTableToUse = 0;
            int TaxBandToUse = 0;

            TaxableIncome = grossPay * annualNumberPayPeriods;
            // AllowanceCount feeds only the final 263-per-allowance credit. The band choice below
            // reads numberStateAllowances directly, so zeroing AllowanceCount above the income
            // limit does not change the band.
            AllowanceCount = numberStateAllowances;
            //No allowances above the income limits
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    if ((TaxableIncome > 100000))
                        AllowanceCount = 0;
                    break;
                case 2:
                case 5:
                    if ((TaxableIncome > 200000))
                        AllowanceCount = 0;
                    break;
            }

            //Table is different based on single/married/hoh and < 3 or 3+ allowances
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    // Only single-group filers with 0 to 2 allowances use band 1. Three or more
                    // allowances, and every other status including unknown codes, use band 2 with
                    // its larger exemption and wider brackets.
                    if (numberStateAllowances <= 2)
                        TaxBandToUse = 1;
                    else
                        TaxBandToUse = 2;
                    break;
                default:
                    TaxBandToUse = 2;
                    break;
            }

            //The different bands get assigned vlaues that later affect amounts in the table lookup
            switch (maritalStatus)
            {
                // TaxTableToUse is 1 or 2 and multiplies the phase-out limits below. The married
                // group and unknown codes therefore get limits from 250000 to 290000 instead of
                // 125000 to 145000.
                case 1:
                case 3: //2011 update
                case 4:
                    TaxTableToUse = 1;
                    break;
                default:
                    TaxTableToUse = 2;
                    break;
            }

            //Get Max federal discount allowed
            if (TaxableIncome < (125000 * TaxTableToUse))
                MaxFederalDiscount = 8750;
            else if (TaxableIncome < (130000 * TaxTableToUse))
                MaxFederalDiscount = 7000;
            else if (TaxableIncome < (135000 * TaxTableToUse))
                MaxFederalDiscount = 5250;
            else if (TaxableIncome < (140000 * TaxTableToUse))
                MaxFederalDiscount = 3500;
            else if (TaxableIncome < (145000 * TaxTableToUse))
                MaxFederalDiscount = 1750;
            else
                MaxFederalDiscount = 0;

            // Annualizes the per-period federal withholding and limits it to the allowed maximum,
            // so higher earners subtract less or nothing.
            AnnualIncomeAfterAdjustments = federalWithholding * annualNumberPayPeriods;
            if (AnnualIncomeAfterAdjustments > MaxFederalDiscount)
            {
                AnnualIncomeAfterAdjustments = MaxFederalDiscount;
            }

            //Get Tax Income by subtracting withholding from gross.
            //Married tax band gets an Annual Personal Exemption allowance of 2910/5820
            if (TaxBandToUse == 1)
                AnnualAllowance = TaxableIncome - AnnualIncomeAfterAdjustments - 2910;
            else
                AnnualAllowance = TaxableIncome - AnnualIncomeAfterAdjustments - 5820;

            //Make sure you can't have negative tax income
            if (AnnualAllowance < decimal.Zero)
            {
                return decimal.Zero;
            }

            //Run the tax logic for Metro SHS:
            if (isComputingMetroSHS)
            {
                // Apply 1% Metro SHS tax on annual earnings over $200,000 (ends the function):
                if (AnnualAllowance < 200000)
                    Tax = 0;
                else
                    Tax = (AnnualAllowance - 200000) * .01M;
                return Tax / annualNumberPayPeriods;
            }
            //Run the tax logic for Multnomah PFA:
            else if (isComputingMultnomahPFA)
            {
                // Apply 1.5% income tax on annual earnings between $200,000 and $400,000 and 3% it it exceeds 400,000 (ends the function):
                if (AnnualAllowance < 200000)
                    Tax = 0;
                else if (AnnualAllowance < 400000)
                    Tax = (AnnualAllowance - 200000) * 0.015M;
                else
                    Tax = 3000 + ((AnnualAllowance - 400000) * 0.03M);
                return Tax / annualNumberPayPeriods;
            }
            //Run the tax logic for State o regon tax using calculated withholding amounts
            else if (TaxableIncome < 50000)
            {
                //less then 50,000

                //Different Tax amounts per tax band
                if (TaxBandToUse == 1)
                {
                    // In the lower table even a zero AnnualAllowance starts from a 263 base, which
                    // a single allowance credit below cancels exactly.
                    if (AnnualAllowance <= 4550)
                        Tax = 263 + (AnnualAllowance * 0.0475M);
                    else if (AnnualAllowance <= 11400)
                        Tax = 479 + ((AnnualAllowance - 4550) * 0.0675M);
                    else
                        Tax = 941 + ((AnnualAllowance - 11400) * 0.0875M);
                }
                else
                {
                    if (AnnualAllowance <= 9100)
                        Tax = 263 + (AnnualAllowance * 0.0475M);
                    else if (AnnualAllowance <= 22800)
                        Tax = 695 + ((AnnualAllowance - 9100) * 0.0675M);
                    else
                        Tax = 1620 + ((AnnualAllowance - 22800) * 0.0875M);
                }
            }
            else
            {
                //greater then 50,000

                //Different Tax amounts per tax band
                if (TaxBandToUse == 1)
                {
                    // In the upper table, amounts below 38340 (band 1) or 35430 (band 2) give 0.
                    // Above those limits the excess is measured from 11400 or 22800. For the
                    // example's 43890 this gives 678 + 32490 * 0.0875 = 3520.875.
                    if (AnnualAllowance < 38340)
                        Tax = 0;
                    else if (AnnualAllowance <= 125000)
                        Tax = 678 + ((AnnualAllowance - 11400) * 0.0875M);
                    else
                        Tax = 10618 + ((AnnualAllowance - 125000) * 0.099M);
                }
                else
                {
                    if (AnnualAllowance < 35430)
                        Tax = 0;
                    else if (AnnualAllowance <= 250000)
                        Tax = 1357 + ((AnnualAllowance - 22800) * 0.0875M);
                    else
                        Tax = 21237 + ((AnnualAllowance - 250000) * 0.099M);
                }
            }

            //Oregon includes a Standard Deduction
            Tax = Tax - (AllowanceCount * 263);

            // A credit that exceeds the table amount would leave a negative value; this branch
            // returns 0 instead.
            if (Tax > decimal.Zero)
            {
                Tax = PayrollTaxes.RoundNumber(Tax / annualNumberPayPeriods, 0);
            }
            else
            {
                Tax = 0;
            }

            return Tax;
        }

        /// <summary>
        /// Same flow as Oregon with older amounts. The federal cap steps from 8500 down to 1700 and
        /// the exemptions are 2835 or 5670. The bracket limits and bases are lower, and the final
        /// credit is 256 per allowance instead of 263. The Metro SHS and Multnomah PFA rates are
        /// the same.
        /// </summary>
        internal static decimal Oregon_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, decimal federalWithholding, bool isComputingMetroSHS = false, bool isComputingMultnomahPFA = false)
        {
            if (isComputingMetroSHS || isComputingMultnomahPFA)
                //Oregon withholding tables don't exist for Metro SHS & Multnomah PFA; use Married with no withholding allowances
            {
                maritalStatus = 2;
                numberStateAllowances = 0;
            }

            decimal TaxableIncome = decimal.Zero;
            decimal AnnualAllowance = decimal.Zero;
            decimal AnnualIncomeAfterAdjustments = decimal.Zero;
            decimal MaxFederalDiscount = decimal.Zero;
            decimal AllowanceCount = decimal.Zero;
            decimal Tax = decimal.Zero;
            int TaxTableToUse = 0;
            int TaxBandToUse = 0;

            TaxableIncome = grossPay * annualNumberPayPeriods;
            AllowanceCount = numberStateAllowances;
            //No allowances above the income limits
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    if ((TaxableIncome > 100000))
                        AllowanceCount = 0;
                    break;
                case 2:
                case 5:
                    if ((TaxableIncome > 200000))
                        AllowanceCount = 0;
                    break;
            }

            //Table is different based on single/married/hoh and < 3 or 3+ allowances
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    if (numberStateAllowances <= 2)
                        TaxBandToUse = 1;
                    else
                        TaxBandToUse = 2;
                    break;
                default:
                    TaxBandToUse = 2;
                    break;
            }

            //The different bands get assigned vlaues that later affect amounts in the table lookup
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    TaxTableToUse = 1;
                    break;
                default:
                    TaxTableToUse = 2;
                    break;
            }

            //Get Max federal discount allowed
            if (TaxableIncome < (125000 * TaxTableToUse))
                MaxFederalDiscount = 8500;
            else if (TaxableIncome < (130000 * TaxTableToUse))
                MaxFederalDiscount = 6800;
            else if (TaxableIncome < (135000 * TaxTableToUse))
                MaxFederalDiscount = 5100;
            else if (TaxableIncome < (140000 * TaxTableToUse))
                MaxFederalDiscount = 3400;
            else if (TaxableIncome < (145000 * TaxTableToUse))
                MaxFederalDiscount = 1700;
            else
                MaxFederalDiscount = 0;

            AnnualIncomeAfterAdjustments = federalWithholding * annualNumberPayPeriods;
            if (AnnualIncomeAfterAdjustments > MaxFederalDiscount)
            {
                AnnualIncomeAfterAdjustments = MaxFederalDiscount;
            }

            //Get Tax Income by subtracting withholding from gross.
            //Married tax band gets an Annual Personal Exemption allowance of 2835/5670
            if (TaxBandToUse == 1)
                AnnualAllowance = TaxableIncome - AnnualIncomeAfterAdjustments - 2835;
            else
                AnnualAllowance = TaxableIncome - AnnualIncomeAfterAdjustments - 5670;

            //Make sure you can't have negative tax income
            if (AnnualAllowance < decimal.Zero)
            {
                // As in Oregon, this return also covers the Metro SHS and PFA paths.
                return decimal.Zero;
            }

            //Run the tax logic for Metro SHS:
            if (isComputingMetroSHS)
            {
                // Apply 1% Metro SHS tax on annual earnings over $200,000 (ends the function):
                if (AnnualAllowance < 200000)
                    Tax = 0;
                else
                    Tax = (AnnualAllowance - 200000) * .01M;
                return Tax / annualNumberPayPeriods;
            }
            //Run the tax logic for Multnomah PFA:
            else if (isComputingMultnomahPFA)
            {
                // Apply 1.5% income tax on annual earnings between $200,000 and $400,000 and 3% it it exceeds 400,000 (ends the function):
                if (AnnualAllowance < 200000)
                    Tax = 0;
                else if (AnnualAllowance < 400000)
                    Tax = (AnnualAllowance - 200000) * 0.015M;
                else
                    Tax = 3000 + ((AnnualAllowance - 400000) * 0.03M);
                return Tax / annualNumberPayPeriods;
            }
            //Run the tax logic for State o regon tax using calculated withholding amounts
            else if (TaxableIncome < 50000)
            {
                //less then 50,000

                //Different Tax amounts per tax band
                if (TaxBandToUse == 1)
                {
                    // The 256 base in both bands matches the 256 credit per allowance applied
                    // after the table.
                    if (AnnualAllowance <= 4400)
                        Tax = 256 + (AnnualAllowance * 0.0475M);
                    else if (AnnualAllowance <= 11100)
                        Tax = 465 + ((AnnualAllowance - 4400) * 0.0675M);
                    else
                        Tax = 917 + ((AnnualAllowance - 11100) * 0.0875M);
                }
                else
                {
                    if (AnnualAllowance <= 8800)
                        Tax = 256 + (AnnualAllowance * 0.0475M);
                    else if (AnnualAllowance <= 22200)
                        Tax = 674 + ((AnnualAllowance - 8800) * 0.0675M);
                    else
                        Tax = 1579 + ((AnnualAllowance - 22200) * 0.0875M);
                }
            }
            else
            {
                //greater then 50,000

                //Different Tax amounts per tax band
                if (TaxBandToUse == 1)
                {
                    // The upper table uses the older floors of 38665 and 35830 and measures the
                    // excess from 11100 or 22200.
                    if (AnnualAllowance < 38665)
                        Tax = 0;
                    else if (AnnualAllowance <= 125000)
                        Tax = 661 + ((AnnualAllowance - 11100) * 0.0875M);
                    else
                        Tax = 10627 + ((AnnualAllowance - 125000) * 0.099M);
                }
                else
                {
                    if (AnnualAllowance < 35830)
                        Tax = 0;
                    else if (AnnualAllowance <= 250000)
                        Tax = 1323 + ((AnnualAllowance - 22200) * 0.0875M);
                    else
                        Tax = 21256 + ((AnnualAllowance - 250000) * 0.099M);
                }
            }

            //Oregon includes a Standard Deduction
            Tax = Tax - (AllowanceCount * 256);

            if (Tax > decimal.Zero)
            {
                Tax = PayrollTaxes.RoundNumber(Tax / annualNumberPayPeriods, 0);
            }
            else
            {
                Tax = 0;
            }

            return Tax;
        }

        /// <summary>
        /// Uses the period's gross as given, with no annualizing, allowances or rounding. For
        /// example, 1000 returns 30.70.
        /// </summary>
        internal static decimal Pennsylvania(decimal grossPay)
        {
            //From the Pennsylvania Personal Income Tax Guide:
            //"For employees / salaried taxpayers, multiply gross pay by 3.07% to compute the state income tax."
            //With Gross Pay for the pay period as an argument, we can return the answer immediately.
            return grossPay * 0.0307M;
        }

        /// <summary>
        /// Returns 0 when annual pay is 20000 or less, before any deduction. Otherwise it
        /// subtracts, in order: a standard deduction by status and table, exemptions, a
        /// salary-based reduction for tables 2 and 3, and 500 per additional allowance. The
        /// remainder is taxed by a piecewise linear formula and divided by periods without
        /// rounding.
        /// </summary>
        internal static decimal PuertoRico(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, int numberAdditionalAllows, int tableNumber)
        {
            decimal Tax = decimal.Zero;
            decimal AnnualTaxableIncome = grossPay * annualNumberPayPeriods;
            if (AnnualTaxableIncome <= 20000)
            {
                return decimal.Zero;
            }
            else
            {
                //Based on Marital Table and Status, deduct $3,500/$7,000 Standard Deduction from Annual Taxable Income
                switch (maritalStatus)
                {
                    case 1:
                        AnnualTaxableIncome = AnnualTaxableIncome - 3500;
                        break;
                    case 2:
                        if (tableNumber == 1 || tableNumber == 3)
                        {
                            AnnualTaxableIncome = AnnualTaxableIncome - 3500;
                        }
                        else
                        {
                            AnnualTaxableIncome = AnnualTaxableIncome - 7000;
                        }
                        break;
                    case 3:
                    case 4:
                        AnnualTaxableIncome = AnnualTaxableIncome - 3500;
                        break;
                    case 5:
                        AnnualTaxableIncome = AnnualTaxableIncome - 0;
                        break;
                    default:
                        break;
                }

                //Table 1 and Table 3: Deduct $1250 per State Exemption (as entered on the Employee Maintenance Window) from Annual Taxable Income if applicable
                if (maritalStatus == 2 && (tableNumber == 1 || tableNumber == 3))
                {
                    AnnualTaxableIncome = AnnualTaxableIncome - (numberStateAllowances * 1250);
                }
                else
                {
                    //Otherwise, deduct $2,500 per State Exemption from Annual Taxable Income if applicable
                    AnnualTaxableIncome = AnnualTaxableIncome - (numberStateAllowances * 2500);
                }

                //Table 2 and Table 3 only: look up the calculated annual salary and deduct the amount indicated from Annual Taxable Income
                if (tableNumber == 2 || tableNumber == 3)
                {
                    // This recomputes the unreduced annual pay, because AnnualTaxableIncome has
                    // already been lowered by the deductions above. The reduction falls by 500 per
                    // band, from 2000 above 20000 to none above 36500.
                    decimal AnnualSalary = grossPay * annualNumberPayPeriods;
                    if (AnnualSalary <= 20000)
                        AnnualTaxableIncome = AnnualTaxableIncome - 2500;
                    else if (AnnualSalary > 20000 && AnnualSalary <= 24500)
                        AnnualTaxableIncome = AnnualTaxableIncome - 2000;
                    else if (AnnualSalary > 24500 && AnnualSalary <= 28500)
                        AnnualTaxableIncome = AnnualTaxableIncome - 1500;
                    else if (AnnualSalary > 28500 && AnnualSalary <= 32500)
                        AnnualTaxableIncome = AnnualTaxableIncome - 1000;
                    else if (AnnualSalary > 32500 && AnnualSalary <= 36500)
                        AnnualTaxableIncome = AnnualTaxableIncome - 500;
                    else
                        AnnualTaxableIncome = AnnualTaxableIncome - 0;
                }

                //Deduct $500 of Annual Taxable Income for each Additional Allows if enetred on the Employee Maintenance Window
                AnnualTaxableIncome = AnnualTaxableIncome - (numberAdditionalAllows * 500);

                //Use Annual Taxable Income to lookup values from Puerto Rico State Tax Calulations and save in Tax variable                 
                if (AnnualTaxableIncome <= 9000) //line 6, 0
                    Tax = 0;
                else if (AnnualTaxableIncome <= 25000)//lines 7-9, AnnualTaxableIncome x .07 - 630
                    Tax = (AnnualTaxableIncome * 0.07M) - 630M;
                else if (AnnualTaxableIncome <= 41500)//lines 10-12, AnnualTaxableIncome x .14 - 2380
                    Tax = (AnnualTaxableIncome * 0.14M) - 2380M;
                else if (AnnualTaxableIncome <= 61500)//lines 13-15, AnnualTaxableIncome x .25 - 6945
                    Tax = (AnnualTaxableIncome * .25M) - 6945M;
                else //anything over 61500					
                    Tax = (AnnualTaxableIncome * 0.33M) - 11865M;

                //Divide Annual Tax by Number of Pay Periods and return
                if (Tax > 0)
                {
                    Tax = Tax / annualNumberPayPeriods;
                }
                else
                {
                    Tax = 0;
                } return Tax;
            }
        }

        /// <summary>
        /// Rhode Island. The allowance deduction of 1000 each is applied only when annual pay is
        /// 290800 or less. maritalStatus is not used. The result is not rounded, and a negative result becomes 0.
        /// </summary>
        internal static decimal RhodeIsland(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal tempAmt = decimal.Zero;
            decimal taxableIncome = (grossPay * annualNumberPayPeriods);
            // Example: 1000 over 52 periods = 52000, and 2 allowances bring it to 50000.
            if (taxableIncome <= 290800)
            {
                taxableIncome = taxableIncome - (numberStateAllowances * 1000);
            }
            // The bases are the accumulated tax at each limit, rounded to cents: 82050 * 0.0375 =
            // 3076.875, and 8035.88 adds 104400 * 0.0475. For the example, 50000 * 0.0375 = 1875 a
            // year, about 36.06 per period.
            if (taxableIncome <= 82050)//From 0 - taxableIncome
            {
                tempAmt = (taxableIncome * 0.0375M);
            }
            else if (taxableIncome <= 186450)//From taxableIncome + 1 - taxableIncome
            {
                tempAmt = 3076.88M + ((taxableIncome - 82050) * 0.0475M);
            }
            else//All over taxableIncome goes here
            {
                tempAmt = 8035.88M + ((taxableIncome - 186450) * 0.0599M);
            }
            tempAmt = System.Math.Max(0, tempAmt) / annualNumberPayPeriods;
            return tempAmt;
        }

        /// <summary>
        /// Same steps as RhodeIsland with older limits. The allowance cutoff is 283250 and the
        /// bands break at 79900 and 181650. The bases 2996.25 and 7829.38 are the accumulated tax
        /// at those limits. The result is unrounded and floored at 0.
        /// </summary>
        internal static decimal RhodeIsland_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal tempAmt = decimal.Zero;
            decimal taxableIncome = (grossPay * annualNumberPayPeriods);
            if (taxableIncome <= 283250)
            {
                taxableIncome = taxableIncome - (numberStateAllowances * 1000);
            }
            if (taxableIncome <= 79900)//From 0 - taxableIncome
            {
                tempAmt = (taxableIncome * 0.0375M);
            }
            else if (taxableIncome <= 181650)//From taxableIncome + 1 - taxableIncome
            {
                tempAmt = 2996.25M + ((taxableIncome - 79900) * 0.0475M);
            }
            else//All over taxableIncome goes here
            {
                tempAmt = 7829.38M + ((taxableIncome - 181650) * 0.0599M);
            }
            tempAmt = System.Math.Max(0, tempAmt) / annualNumberPayPeriods;
            return tempAmt;
        }

        /// <summary>
        /// Annualizes pay and, if at least one allowance is claimed, takes a 10% deduction rounded
        /// to cents and capped at 7500. It also takes 5000 per allowance, then applies 0%, 3% and
        /// 6% bands and divides by periods without rounding. With zero allowances neither deduction
        /// applies, so the full annual pay is taxed.
        /// </summary>
        internal static decimal SouthCarolina(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances)
        {
            decimal tempAmt = decimal.Zero;
            decimal taxableIncome = (grossPay * annualNumberPayPeriods);
            decimal netDeduction = decimal.Zero;

            //Matches PayrollTaxes.cs
            decimal _maxDeduction = 7500;
            decimal _deductionRate = (decimal).1;
            if (numberStateAllowances > 0)
            {
                // The cap is reached at 75000 a year, since 75000 * 0.1 = 7500. Example: 52000
                // with 1 allowance gives min(5200, 7500) = 5200.
                netDeduction = System.Math.Min(PayrollTaxes.RoundNumber(taxableIncome * _deductionRate, 2), _maxDeduction);
            }

            // Continuing the example: 52000 - 5000 - 5200 = 41800.
            taxableIncome = taxableIncome - (numberStateAllowances * 5000);
            taxableIncome = taxableIncome - netDeduction;

            if (taxableIncome < 3640)//From 0 - taxableIncome
            {
                tempAmt = 0;
            }
            else if (taxableIncome < 18230)//Between taxableIncome + 1 -taxableIncome
            {
                tempAmt = (taxableIncome - 3640) * 0.03M;
            }
            else//All over taxableIncome goes here
            {
                // The base 437.70 is 14590 * 0.03, the full 3% band. The example gives 437.70 +
                // 23570 * 0.06 = 1851.90 a year, about 35.61 per period over 52.
                tempAmt = 437.70M + ((taxableIncome - 18230) * 0.06M);
            }

            if (tempAmt > 0)
            {
                tempAmt = tempAmt / annualNumberPayPeriods;
            }
            else
            {
                tempAmt = 0;
            }
            return tempAmt;
        }

        /// <summary>
        /// Same steps as SouthCarolina with older amounts: a 7300 cap (reached at 73000), 4860 per
        /// allowance, limits of 3560 and 17830, and a 6.2% top rate. The top band's base is 428.10
        /// = 14270 * 0.03.
        /// </summary>
        internal static decimal SouthCarolina_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances)
        {
            decimal tempAmt = decimal.Zero;
            decimal taxableIncome = (grossPay * annualNumberPayPeriods);
            decimal netDeduction = decimal.Zero;

            //Matches PayrollTaxes.cs
            decimal _maxDeduction = 7300;
            decimal _deductionRate = (decimal).1;
            if (numberStateAllowances > 0)
            {
                netDeduction = System.Math.Min(PayrollTaxes.RoundNumber(taxableIncome * _deductionRate, 2), _maxDeduction);
            }

            taxableIncome = taxableIncome - (numberStateAllowances * 4860);
            taxableIncome = taxableIncome - netDeduction;

            if (taxableIncome < 3560)//From 0 - taxableIncome
            {
                tempAmt = 0;
            }
            else if (taxableIncome < 17830)//Between taxableIncome + 1 -taxableIncome
            {
                tempAmt = (taxableIncome - 3560) * 0.03M;
            }
            else//All over taxableIncome goes here
            {
                tempAmt = 428.10M + ((taxableIncome - 17830) * 0.062M);
            }
            if (tempAmt > 0)
            {
                tempAmt = tempAmt / annualNumberPayPeriods;
            }
            else
            {
                tempAmt = 0;
            }
            return tempAmt;
        }

        /// <summary>
        /// Computes 4.5% of annual pay less a credit. The credit is 450, or 900 for status 2,
        /// reduced by 1.3% of pay above 9107, or 18213 for status 2, and never drops below zero.
        /// Every status other than 2 uses the smaller amounts. The result is divided by periods
        /// without rounding.
        /// </summary>
        internal static decimal Utah(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            //Utah only has one table set, but it is set up to compute with various per pay period/annual amounts
            decimal tempamt = decimal.Zero;
            decimal annualizedGross = decimal.Zero;
            decimal initGrossLessDedu = decimal.Zero;
            decimal creditRate = decimal.Zero;
            decimal creditAmt = decimal.Zero;
            decimal usefulCredit = decimal.Zero;
            decimal stdDedu = decimal.Zero;
            decimal initExemptSmall = decimal.Zero;
            decimal initExemptLarge = decimal.Zero;
            decimal initExemptRate = decimal.Zero;

            initExemptSmall = 450;
            initExemptLarge = 900;
            stdDedu = 9107;
            creditRate = .013M;

            //Ppay Period calcs
            annualizedGross = grossPay * annualNumberPayPeriods;
            // Holds the flat 4.5% of annualized pay before any credit; nothing is deducted at this
            // step.
            initGrossLessDedu = annualizedGross * 0.045M;
            //Join single and a Household tax tables:
            if (maritalStatus != 2)
            {
                initExemptRate = initExemptSmall;
                usefulCredit = System.Math.Max(0, annualizedGross - stdDedu);
            }
            else
            {
                initExemptRate = initExemptLarge;
                usefulCredit = System.Math.Max(0, annualizedGross - 18213);
            }
            creditAmt = usefulCredit * creditRate;
            // Example: single, 1000 over 26 periods = 26000. The 4.5% tax is 1170 and the
            // reduction is (26000 - 9107) * 0.013 = 219.609, leaving a credit of 230.391. That
            // gives 939.609 a year, about 36.14 per period. The single credit reaches 0 at about
            // 43722 of annual pay.
            System.Decimal diff = System.Math.Max(0, initExemptRate - creditAmt);
            tempamt = initGrossLessDedu - diff;
            //Divide by number of pay periods
            if (tempamt > 0)
            {
                tempamt = tempamt / annualNumberPayPeriods;
            }
            else
            {
                tempamt = 0;
            }
            return tempamt;
        }

        /// <summary>
        /// Annualizes pay, takes 5400 off per allowance, and applies five bands (0%, 3.35%, 6.6%,
        /// 7.6%, 8.75%) chosen by status group. It divides by periods without rounding, and codes
        /// outside 1 to 5 return 0.
        /// </summary>
        internal static decimal Vermont(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal taxValue = 0;
            decimal taxableIncome = grossPay * annualNumberPayPeriods;
            taxableIncome -= (numberStateAllowances * 5400);
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    //single,hoh
                    if (taxableIncome <= 3925)
                    {
                        taxValue = 0;
                    }
                    else if (taxableIncome <= 54675)
                    {
                        taxValue = (taxableIncome - 3925) * 0.0335M;
                    }
                    else if (taxableIncome <= 126775)
                    {
                        taxValue = 1700.13M + ((taxableIncome - 54675) * 0.066M);
                    }
                    else if (taxableIncome <= 260225)
                    {
                        taxValue = 6458.73M + ((taxableIncome - 126775) * 0.076M);
                    }
                    else
                    {
                        taxValue = 16600.93M + ((taxableIncome - 260225) * 0.0875M);
                    }
                    break;
                case 2:
                case 5:
                    //married and widow
                    if (taxableIncome <= 11775)
                    {
                        taxValue = 0;
                    }
                    else if (taxableIncome <= 96475)
                    {
                        taxValue = (taxableIncome - 11775) * 0.0335M;
                    }
                    else if (taxableIncome <= 216525)
                    {
                        taxValue = 2837.45M + ((taxableIncome - 96475) * 0.066M);
                    }
                    else if (taxableIncome <= 323825)
                    {
                        taxValue = 10760.75M + ((taxableIncome - 216525) * 0.076M);
                    }
                    else
                    {
                        taxValue = 18915.55M + ((taxableIncome - 323825) * 0.0875M);
                    }
                    break;
            }
            //divide by number of pay periods
            taxValue = taxValue / annualNumberPayPeriods;
            return taxValue;
        }

        /// <summary>
        /// Same steps as Vermont with older amounts: 5300 per allowance and lower limits, starting
        /// at 3825 (single group) or 11475 (married group). The bases follow the same pattern, for
        /// example 1654.9 = 49400 * 0.0335.
        /// </summary>
        internal static decimal Vermont_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal taxValue = 0;
            decimal taxableIncome = grossPay * annualNumberPayPeriods;
            taxableIncome -= (numberStateAllowances * 5300);
            switch (maritalStatus)
            {
                case 1:
                case 3: //2011 update
                case 4:
                    //single,hoh
                    if (taxableIncome <= 3825)
                    {
                        taxValue = 0;
                    }
                    else if (taxableIncome <= 53225)
                    {
                        taxValue = (taxableIncome - 3825) * 0.0335M;
                    }
                    else if (taxableIncome <= 123525)
                    {
                        taxValue = 1654.9M + ((taxableIncome - 53225) * 0.066M);
                    }
                    else if (taxableIncome <= 253525)
                    {
                        taxValue = 6294.7M + ((taxableIncome - 123525) * 0.076M);
                    }
                    else
                    {
                        taxValue = 16174.7M + ((taxableIncome - 253525) * 0.0875M);
                    }
                    break;
                case 2:
                case 5:
                    //married and widow
                    if (taxableIncome <= 11475)
                    {
                        taxValue = 0;
                    }
                    else if (taxableIncome <= 93975)
                    {
                        taxValue = (taxableIncome - 11475) * 0.0335M;
                    }
                    else if (taxableIncome <= 210925)
                    {
                        taxValue = 2763.75M + ((taxableIncome - 93975) * 0.066M);
                    }
                    else if (taxableIncome <= 315475)
                    {
                        taxValue = 10482.45M + ((taxableIncome - 210925) * 0.076M);
                    }
                    else
                    {
                        taxValue = 18428.25M + ((taxableIncome - 315475) * 0.0875M);
                    }
                    break;
            }
            //divide by number of pay periods
            taxValue = taxValue / annualNumberPayPeriods;
            return taxValue;
        }

        /// <summary>
        /// Ignores marital status. Every employee takes an 8750 deduction, 930 per state allowance
        /// and 800 per additional allowance, followed by 2%, 3%, 5% and 5.75% bands. The bases
        /// accumulate: 60 = 3000 * 0.02, 120 = 60 + 2000 * 0.03 and 720 = 120 + 12000 * 0.05.
        /// </summary>
        internal static decimal Virginia(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances, int numberAdditionalAllows)
        {
            decimal tempAmt = decimal.Zero;
            decimal taxableIncome = (grossPay * annualNumberPayPeriods);
            //Single Tax Table
            taxableIncome = taxableIncome - 8750;
            //state exmemptions
            taxableIncome = taxableIncome - (numberStateAllowances * 930);
            //other exemptions not used in PayXpert
            taxableIncome = taxableIncome - (numberAdditionalAllows * 800);

            if (taxableIncome <= 3000)
            {
                tempAmt = taxableIncome * 0.02M;
            }
            else if (taxableIncome <= 5000)
            {
                tempAmt = 60 + ((taxableIncome - 3000) * 0.03M);
            }
            else if (taxableIncome <= 17000)
            {
                tempAmt = 120 + ((taxableIncome - 5000) * 0.05M);
            }
            else
            {
                // Example: 52000 a year with 1 allowance gives 52000 - 8750 - 930 = 42320. Then
                // 720 + 25320 * 0.0575 = 2175.90 a year, about 41.84 per period over 52.
                tempAmt = 720 + ((taxableIncome - 17000) * 0.0575M);
            }
            // A negative taxable amount gives a negative first-band tax, which this clamp turns
            // into 0.
            if (tempAmt > 0)
            {
                tempAmt = tempAmt / annualNumberPayPeriods;
            }
            else
            {
                tempAmt = 0;
            }
            return tempAmt;
        }

        /// <summary>
        /// Annualizes pay, takes 2000 off per allowance, applies five bands chosen by status group,
        /// and rounds the per-period amount through PayrollTaxes.RoundNumber with 0 digits. Codes
        /// outside 1 to 5 return 0.
        /// </summary>
        internal static decimal WestVirginia(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal tempAmt = decimal.Zero;
            decimal taxableIncome = (grossPay * annualNumberPayPeriods);
            //WV uses personal allowance of $2,000, not considered part of maritalStatus yet
            taxableIncome = taxableIncome - (numberStateAllowances * 2000);

            // The married bases are accumulated tax rounded to cents, for example 474.38 = 158.25
            // + 11250 * 0.0281 rounded.
            switch (maritalStatus)
            {
                case 2:
                case 5:
                    //Married Filing Joint or Separate and Head of Household
                    if (taxableIncome <= 7500)
                    {
                        tempAmt = taxableIncome * 0.0211M;
                    }
                    else if (taxableIncome <= 18750)
                    {
                        tempAmt = 158.25M + ((taxableIncome - 7500) * 0.0281M);
                    }
                    else if (taxableIncome <= 30000)
                    {
                        tempAmt = 474.38M + ((taxableIncome - 18750) * 0.0316M);
                    }
                    else if (taxableIncome <= 45000)
                    {
                        tempAmt = 829.88M + ((taxableIncome - 30000) * 0.0422M);
                    }
                    else
                    {
                        tempAmt = 1462.88M + ((taxableIncome - 45000) * 0.0458M);
                    }
                    break;
                case 1:
                case 3: //2011 update
                case 4:
                    //Single and Dependent Deduction
                    if (taxableIncome <= 10000)
                    {
                        tempAmt = taxableIncome * 0.0211M;
                    }
                    else if (taxableIncome <= 25000)
                    {
                        tempAmt = 211 + ((taxableIncome - 10000) * 0.0281M);
                    }
                    else if (taxableIncome <= 40000)
                    {
                        tempAmt = 632.50M + ((taxableIncome - 25000) * 0.0316M);
                    }
                    else if (taxableIncome <= 60000)
                    {
                        tempAmt = 1106.50M + ((taxableIncome - 40000) * 0.0422M);
                    }
                    else
                    {
                        tempAmt = 1950.50M + ((taxableIncome - 60000) * 0.0458M);
                    }
                    break;
            }
            // A negative taxable amount gives a negative first-band tax, which this branch turns
            // into 0.
            if (tempAmt > 0)
            {
                tempAmt = PayrollTaxes.RoundNumber(tempAmt / annualNumberPayPeriods, 0);
            }
            else
            {
                tempAmt = 0;
            }
            return tempAmt;
        }
    }
}
