/*
 * Computes per-pay-period state income tax withholding for Alabama, Arizona, Arkansas, California
 * and Colorado, keeping earlier table variants for some states. Every method except Arizona
 * multiplies the per-period gross by the number of pay periods to get an annual figure. It then
 * subtracts deductions and allowances, applies bracketed or flat rates, and divides a positive
 * annual tax back by the period count, returning zero otherwise. Arizona instead applies a
 * percentage straight to the period's gross. The methods are static and share no state. Arkansas
 * rounds its annual tax through PayrollTaxes.RoundNumber and Colorado rounds its per-period
 * result; the other results are returned unrounded.
 */
using System;

namespace ZalriRix.PayrollTax
{
    partial class TaxTables
    {
        #region Alabama state income tax

        /// <summary>
        /// Annualizes pay and subtracts a table-specific standard deduction, the annualized federal
        /// withholding, a fixed miscellaneous deduction and a per-allowance amount. It then applies
        /// a three-bracket 2%/4%/5% schedule and returns the annual tax spread evenly over the pay
        /// periods.
        /// </summary>
        internal static decimal Alabama(decimal grossPay, int annualNumberPayPeriods,
            int tableNumber, int numberStateAllowances, decimal federalWithholding)
        {
            decimal stateWH = 0;
            decimal stateAllowanceWH = 0;
            decimal standardDeduction = 0;
            decimal amountAdvantage = 0;
            decimal amountMinimum = 0;
            decimal miscDeduction = 0;

            // Table numbers above 4 fall back to table 0. Negative numbers are not reset, so they
            // match no deduction branch, no switch case and no bracket branch, and the method
            // returns 0.
            if (tableNumber > 4)
            {
                tableNumber = 0;
            }

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            // The standard deduction starts at amountAdvantage, shrinks by a fixed step for each
            // started 500 of annual gross above 26000, and is clamped at amountMinimum. Every
            // table uses this same shape, each with its own amounts and step size.
            if (tableNumber == 0 || tableNumber == 1)  //Table A, A2
            {
                amountAdvantage = 3000;
                amountMinimum = 2500;
                if (annualGrossPay < 26000)
                {
                    standardDeduction = amountAdvantage;
                }
                else if (annualGrossPay < 35500)
                {
                    // The +1 means the first step is taken as soon as pay reaches 26000. For
                    // example, at 26000 floor(0/500)+1 = 1, giving 3000 - 25 = 2975. At 30000
                    // floor(4000/500)+1 = 9, giving 3000 - 225 = 2775. At 35499 there are 19
                    // steps, giving 2525.
                    standardDeduction = amountAdvantage - ((Math.Floor((annualGrossPay - 26000) / 500) + 1) * 25);
                    if (standardDeduction < amountMinimum)
                    {
                        standardDeduction = amountMinimum;
                    }
                }
                else
                {
                    standardDeduction = amountMinimum;
                }
            }
            else if (tableNumber == 2) //Table B
            {
                amountAdvantage = 8500;
                amountMinimum = 5000;
                if (annualGrossPay < 26000)
                {
                    standardDeduction = amountAdvantage;
                }
                else if (annualGrossPay < 35500)
                {
                    // Table B reduces by 175 per 500 step. At an annual gross of 30000 that is 9
                    // steps, so 8500 - 1575 = 6925; at 35499 it is 19 steps, giving 5175.
                    standardDeduction = amountAdvantage - ((Math.Floor((annualGrossPay - 26000) / 500) + 1) * 175);
                    if (standardDeduction < amountMinimum)
                    {
                        standardDeduction = amountMinimum;
                    }

                }
                else
                {
                    standardDeduction = amountMinimum;
                }
            }
            else if (tableNumber == 3) //Table C
            {
                amountAdvantage = 5200;
                amountMinimum = 2500;
                if (annualGrossPay < 26000)
                {
                    standardDeduction = amountAdvantage;
                }
                else if (annualGrossPay < 35500)
                {
                    // Table C reduces by 135 per step. At 30000 the 9 steps give 5200 - 1215 =
                    // 3985.
                    standardDeduction = amountAdvantage - ((Math.Floor((annualGrossPay - 26000) / 500) + 1) * 135);
                    if (standardDeduction < amountMinimum)
                    {
                        standardDeduction = amountMinimum;
                    }

                }
                else
                {
                    standardDeduction = amountMinimum;
                }
            }
            else if (tableNumber == 4) //Table C2
            {
                amountAdvantage = 4250;
                amountMinimum = 2500;
                // Table C2 halves the thresholds (13000 and 17750) and the step width (250), with
                // an 88 reduction per step. At 15000 floor(2000/250)+1 = 9 steps, so 4250 - 792 =
                // 3458.
                if (annualGrossPay < 13000)
                {
                    standardDeduction = amountAdvantage;
                }
                else if (annualGrossPay < 17750)
                {
                    standardDeduction = amountAdvantage - ((Math.Floor((annualGrossPay - 13000) / 250) + 1) * 88);
                    if (standardDeduction < amountMinimum)
                    {
                        standardDeduction = amountMinimum;
                    }

                }
                else
                {
                    standardDeduction = amountMinimum;
                }
            }

            // Don't use rounded number times # pays
            decimal annualFederalWithholding = federalWithholding * annualNumberPayPeriods;

            // Table 0 zeroes the allowance count passed in, so any allowances the caller supplies
            // are ignored for that table. Tables 1 and 4 take 1500 and tables 2 and 3 take 3000.
            switch (tableNumber)
            {
                case 0:
                    miscDeduction = 0;
                    numberStateAllowances = 0;
                    break;
                case 1:
                case 4:
                    miscDeduction = 1500;
                    break;
                case 2:
                case 3:
                    miscDeduction = 3000;
                    break;
            }

            // The per-allowance amount is picked using annual gross before any deductions. For
            // example, two allowances are worth 2000 at 50000, 1000 at 50001 and 600 above 100000.
            if (annualGrossPay <= 50000)
            {
                stateAllowanceWH = numberStateAllowances * 1000;
            }
            else if (annualGrossPay <= 100000)
            {
                stateAllowanceWH = numberStateAllowances * 500;
            }
            else
            {
                stateAllowanceWH = numberStateAllowances * 300;
            }

            // annualGrossPay is reused as the taxable amount from here on. It can become negative
            // when deductions exceed pay; the brackets then give a negative tax, which the final
            // check turns into 0.
            annualGrossPay = annualGrossPay -
                standardDeduction -
                annualFederalWithholding -
                miscDeduction -
                stateAllowanceWH;

            // Each bracket's base is the tax on all lower brackets: 10 = 500 × 2% and 110 = 10 +
            // 2500 × 4%. Example: table 1 at 26 periods of 1000, with 100 federal withholding per
            // period and 1 allowance, gives a taxable amount of 26000 - 2975 - 2600 - 1500 - 1000
            // = 17925. The tax is 110 + 14925 × .05 = 856.25, or about 32.93 per period.
            if (tableNumber == 0 || tableNumber == 1 || tableNumber == 3 || tableNumber == 4)
            {
                if (annualGrossPay <= 500)
                {
                    stateWH = annualGrossPay * .02M;
                }
                else if (annualGrossPay <= 3000)
                {
                    stateWH = 10 + ((annualGrossPay - 500) * .04M);
                }
                else
                {
                    stateWH = 110 + ((annualGrossPay - 3000) * .05M);
                }
            }
            else if (tableNumber == 2)
            {
                // Table 2 doubles the bracket widths. Its bases are 20 = 1000 × 2% and 220 = 20 +
                // 5000 × 4%.
                if (annualGrossPay <= 1000)
                {
                    stateWH = annualGrossPay * .02M;
                }
                else if (annualGrossPay <= 6000)
                {
                    stateWH = 20 + ((annualGrossPay - 1000) * .04M);
                }
                else
                {
                    stateWH = 220 + ((annualGrossPay - 6000) * .05M);
                }
            }

            if (stateWH > 0)
            {
                // The per-period result is not rounded here, so callers receive the full decimal
                // quotient.
                stateWH = stateWH / annualNumberPayPeriods;
            }
            else
            {
                stateWH = 0;
            }

            return stateWH;
        }
        #endregion

        #region Arizona state income tax
        /// <summary>
        /// Returns a flat percentage of this period's gross. A few specific fixedRate values are
        /// replaced by other rates, and any other value is used as the percentage itself, so 0
        /// gives 0 and negative values give negative withholding.
        /// </summary>
        internal static decimal Arizona(decimal grossPay, decimal fixedRate)
        {
            decimal rate = 0;
            decimal withholding = 0;

            // Decimal equality compares numeric value rather than scale, so 10.70M also matches
            // this case. A value such as 10.71 matches none of the cases and is applied as 10.71%.
            if (fixedRate == 10.7M)
            {
                rate = 1.3M;
            }
            else if (fixedRate == 20.3M)
            {
                rate = 1.8M;
            }
            else if (fixedRate == 24.5M)
            {
                rate = 2.7M;
            }
            else if (fixedRate == 26.7M)
            {
                rate = 3.6M;
            }
            else if (fixedRate == 33.1M)
            {
                rate = 4.2M;
            }
            else if (fixedRate == 39.5M)
            {
                rate = 5.1M;
            }
            else
            {
                rate = fixedRate;
            }

            // Example: fixedRate 10.7 maps to 1.3, so a gross of 1000 withholds 13.00. A fixedRate
            // of 2.5 passes through unchanged and withholds 25.00.
            withholding = (rate / 100) * grossPay;

            return withholding;
        }
        #endregion

        #region Arkansas state income tax
        /// <summary>
        /// Annualizes pay and subtracts the standard deduction. It looks up an allowance amount and
        /// a rate by the same net figure, takes rate × net minus allowance, rounds that, subtracts
        /// 29 per state allowance, and spreads the rest over the pay periods.
        /// </summary>
        internal static decimal Arkansas(decimal grossPay, int annualNumberPayPeriods,
            int numberStateAllowances)
        {
            decimal stateWH = 0;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;
            // Every threshold below is tested against this net figure, not the raw annual gross. A
            // net of 5599 or less, including negative values, yields no tax.
            annualGrossPay = annualGrossPay - 2470; //Standard Deduction

            decimal allowance = 0;   //From Allowance Table

            // The allowance rises in steps through the low bands, is phased down in steps of 10
            // within the 94701–97800 band, and holds at 89.30 above that.
            if (annualGrossPay <= 5599)
            {
                allowance = 0;
            }
            else if (annualGrossPay <= 11199)
            {
                allowance = 111.98M;
            }
            else if (annualGrossPay <= 15999)
            {
                allowance = 223.97M;
            }
            else if (annualGrossPay <= 26399)
            {
                allowance = 287.97M;
            }
            else if (annualGrossPay <= 94700)
            {
                allowance = 419.96M;
            }
            else if (annualGrossPay <= 97800)
            {
                // Calc as will be checked against these values.
                decimal A = 100.0M;
                decimal B = 94701;
                decimal C = 399.30M;
                decimal E = 10;
                // D counts whole hundreds above 94701, truncated toward zero. At 95000 D =
                // truncate(2.99) = 2, so the allowance is 399.30 - 20 = 379.30. At 97800 D = 30,
                // giving 99.30, just above the flat 89.30 that follows.
                decimal D = decimal.Truncate((annualGrossPay - B) / A);
                allowance = C - (D * E);
            }
            else
            {
                allowance = 89.30M;
            }

            // Example: 26 periods of 1000 give a net of 26000 - 2470 = 23530, which falls in the
            // 3.4% band. The tax is 800.02 - 287.97 = 512.05 before rounding.
            if (annualGrossPay <= 5599)
            {
                stateWH = 0;
            }
            else if (annualGrossPay <= 11199)
            {
                stateWH = (annualGrossPay * .02M) - allowance;
            }
            else if (annualGrossPay <= 15999)
            {
                stateWH = (annualGrossPay * .03M) - allowance;
            }
            else if (annualGrossPay < 26399)
            {
                stateWH = (annualGrossPay * .034M) - allowance;
            }
            else
            {
                stateWH = (annualGrossPay * .039M) - allowance;
            }

            //Arkansas rounding rules
            stateWH = PayrollTaxes.RoundNumber(stateWH, 0);

            // The 29-per-allowance credit comes off after rounding, so the annual figure stays at
            // whatever precision RoundNumber produced. Two allowances remove 58.
            stateWH = stateWH - (numberStateAllowances * 29);  //WE50 (pre 1st Q97)

            // A credit that exceeds the rounded tax gives 0, never a negative amount.
            if (stateWH > 0)
            {
                stateWH = stateWH / annualNumberPayPeriods;
            }
            else
            {
                stateWH = 0;
            }
 
            return stateWH;
        }
        /// <summary>
        /// Kept Arkansas withholding table as function in case needed for previous payroll
        /// </summary>
        internal static decimal Arkansas_PreviousTable(decimal grossPay, int annualNumberPayPeriods,
            int numberStateAllowances)
        {
            // Follows the same steps as Arkansas, with a 2410 standard deduction, lower thresholds
            // and two phase-down bands where the allowance falls in steps of 10.
            decimal stateWH = 0;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;
            annualGrossPay = annualGrossPay - 2410; //Standard Deduction

            decimal allowance = 0;   //From Allowance Table

            if (annualGrossPay <= 5499)
            {
                allowance = 0;
            }
            else if (annualGrossPay <= 10899)
            {
                allowance = 109.98M;
            }
            else if (annualGrossPay <= 15599)
            {
                allowance = 218.97M;
            }
            else if (annualGrossPay <= 25699)
            {
                allowance = 281.37M;
            }
            else if (annualGrossPay <= 92300)
            {
                allowance = 409.86M;
            }
            else if (annualGrossPay <= 94300)
            {
                // Calc as will be checked against these values.
                decimal A = 100.0M;
                decimal B = 92301;
                decimal C = 397.40M;
                decimal E = 10;
                // Counts whole hundreds above 92301. At 94300 D = truncate(19.99) = 19, so the
                // allowance is 397.40 - 190 = 207.40; the next band holds at 197.40.
                decimal D = decimal.Truncate((annualGrossPay - B) / A);
                allowance = C - (D * E);
            }
            else if (annualGrossPay <= 94500)
            {
                allowance = 197.40M;
            }
            else if (annualGrossPay <= 99500)
            {
                // Calc as will be checked against these values.
                decimal A = 500.0M;
                decimal B = 94501;
                decimal C = 187.40M;
                decimal E = 10;
                // This band counts whole five-hundreds above 94501. At 99500 D = truncate(9.998) =
                // 9, giving 187.40 - 90 = 97.40; above that the allowance is a flat 87.40.
                decimal D = decimal.Truncate((annualGrossPay - B) / A);
                allowance = C - (D * E);
            }
            else
            {
                allowance = 87.40M;
            }

            if (annualGrossPay <= 5499)
            {
                stateWH = 0;
            }
            else if (annualGrossPay <= 10899)
            {
                stateWH = (annualGrossPay * .02M) - allowance;
            }
            else if (annualGrossPay <= 15599)
            {
                stateWH = (annualGrossPay * .03M) - allowance;
            }
            else if (annualGrossPay < 25699)
            {
                stateWH = (annualGrossPay * .034M) - allowance;
            }
            else
            {
                stateWH = (annualGrossPay * .039M) - allowance;
            }

            //Arkansas rounding rules
            stateWH = PayrollTaxes.RoundNumber(stateWH, 0);

            // As in the current table, the 29-per-allowance credit is taken from the rounded
            // annual tax.
            stateWH = stateWH - (numberStateAllowances * 29);  //WE50

            if (stateWH > 0)
            {
                stateWH = stateWH / annualNumberPayPeriods;
            }
            else
            {
                stateWH = 0;
            }

            return stateWH;
        }
        #endregion

        #region California state income tax
        /// <summary>
        /// Annualizes pay and picks a low-income cutoff, a standard deduction and a bracket
        /// schedule by marital status. It subtracts 1000 per additional allowance, applies the
        /// cumulative brackets, subtracts a fixed credit per state allowance and spreads the result
        /// over the pay periods.
        /// </summary>
        internal static decimal California(decimal grossPay, int annualNumberPayPeriods, int maritalStatus,
            int numberStateAllowances, int numberAdditionalAllows)
        {
            decimal stateWH = 0;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            // Statuses 1, 4 and 5 share a schedule. An annual gross at or below 18896 is zeroed
            // outright rather than reduced, so such pay withholds nothing.
            if (maritalStatus == 1 || maritalStatus == 4 || maritalStatus == 5)
            {
                if (annualGrossPay > 18896)
                {
                    annualGrossPay = annualGrossPay - 5706; //Standard Deduction
                    annualGrossPay = annualGrossPay - (numberAdditionalAllows * 1000);
                }
                else
                {
                    annualGrossPay = 0;
                }

                // Bracket bases accumulate the lower brackets: 121.87 ≈ 11079 × 1.1% and 455.94 =
                // 121.87 + 15185 × 2.2%. Example: 26 periods of 2000 give 52000 - 5706 = 46294,
                // and the tax is 1124.21 + 4842 × .066 = 1443.78.
                if (annualGrossPay <= 11079)
                {
                    stateWH = annualGrossPay * .011M;
                }
                else if (annualGrossPay <= 26264)
                {
                    stateWH = 121.87M + ((annualGrossPay - 11079) * .022M);
                }
                else if (annualGrossPay <= 41452)
                {
                    stateWH = 455.94M + ((annualGrossPay - 26264) * .044M);
                }
                else if (annualGrossPay <= 57542)
                {
                    stateWH = 1124.21M + ((annualGrossPay - 41452) * .066M);
                }
                else if (annualGrossPay <= 72724)
                {
                    stateWH = 2186.15M + ((annualGrossPay - 57542) * .088M);
                }
                else if (annualGrossPay <= 371479)
                {
                    stateWH = 3522.17M + ((annualGrossPay - 72724) * .1023M);
                }
                else if (annualGrossPay <= 445771)
                {
                    stateWH = 34084.81M + ((annualGrossPay - 371479) * .1133M);
                }
                else if (annualGrossPay <= 742953)
                {
                    stateWH = 42502.09M + ((annualGrossPay - 445771) * .1243M);
                }
                else if (annualGrossPay <= 1000000)
                {
                    stateWH = 79441.81M + ((annualGrossPay - 742953) * .1353M);
                }
                else
                {
                    stateWH = 114220.27M + ((annualGrossPay - 1000000) * .1463M);
                }
            }
            else if (maritalStatus == 2)
            {
                // For status 2, the allowance count also picks the cutoff and deduction. Zero or
                // one allowance uses the 18896/5706 pair; any other count, including a negative
                // one, uses the 37791/11412 pair. Both routes then use the status-2 brackets.
                if (numberStateAllowances != 0 && numberStateAllowances != 1)
                {
                    if (annualGrossPay > 37791)
                    {
                        annualGrossPay = annualGrossPay - 11412;  //Standard Deduction
                        annualGrossPay = annualGrossPay - (numberAdditionalAllows * 1000);
                    }
                    else
                    {
                        annualGrossPay = 0;
                    }
                }
                else
                {
                    if (annualGrossPay > 18896)
                    {
                        annualGrossPay = annualGrossPay - 5706; //Standard Deduction
                        annualGrossPay = annualGrossPay - (numberAdditionalAllows * 1000);
                    }
                    else
                    {
                        annualGrossPay = 0;
                    }
                }

                // Example: 52000 annual with 2 allowances gives 52000 - 11412 = 40588. The tax is
                // 243.74 + 18430 × .022 = 649.20, and after the 336.60 credit 312.60 remains,
                // about 12.02 per period.
                if (annualGrossPay <= 22158)
                {
                    stateWH = annualGrossPay * .011M;
                }
                else if (annualGrossPay <= 52528)
                {
                    stateWH = 243.74M + ((annualGrossPay - 22158) * .022M);
                }
                else if (annualGrossPay <= 82904)
                {
                    stateWH = 911.88M + ((annualGrossPay - 52528) * .044M);
                }
                else if (annualGrossPay <= 115084)
                {
                    stateWH = 2248.42M + ((annualGrossPay - 82904) * .066M);
                }
                else if (annualGrossPay <= 145448)
                {
                    stateWH = 4372.30M + ((annualGrossPay - 115084) * .088M);
                }
                else if (annualGrossPay <= 742958)
                {
                    stateWH = 7044.33M + ((annualGrossPay - 145448) * .1023M);
                }
                else if (annualGrossPay <= 891542)
                {
                    stateWH = 68169.60M + ((annualGrossPay - 742958) * .1133M);
                }
                else if (annualGrossPay <= 1000000)
                {
                    stateWH = 85004.17M + ((annualGrossPay - 891542) * .1243M);
                }
                else if (annualGrossPay <= 1485906)
                {
                    stateWH = 98485.50M + ((annualGrossPay - 1000000) * .1353M);
                }
                else
                {
                    stateWH = 164228.58M + ((annualGrossPay - 1485906) * .1463M);
                }
            }
            else if (maritalStatus == 3)  // Head of Household
            {
                // Uses the same 37791/11412 cutoff and deduction as status 2 with more than one
                // allowance, but with its own bracket widths.
                if (annualGrossPay > 37791)
                {
                    annualGrossPay = annualGrossPay - 11412;    //Standard Deduction
                    annualGrossPay = annualGrossPay - (numberAdditionalAllows * 1000);
                }
                else
                {
                    annualGrossPay = 0;
                }

                if (annualGrossPay <= 22173)
                {
                    stateWH = annualGrossPay * .011M;
                }
                else if (annualGrossPay <= 52530)
                {
                    stateWH = 243.90M + ((annualGrossPay - 22173) * .022M);
                }
                else if (annualGrossPay <= 67716)
                {
                    stateWH = 911.75M + ((annualGrossPay - 52530) * .044M);
                }
                else if (annualGrossPay <= 83805)
                {
                    stateWH = 1579.93M + ((annualGrossPay - 67716) * .066M);
                }
                else if (annualGrossPay <= 98990)
                {
                    stateWH = 2641.80M + ((annualGrossPay - 83805) * .088M);
                }
                else if (annualGrossPay <= 505208)
                {
                    stateWH = 3978.08M + ((annualGrossPay - 98990) * .1023M);
                }
                else if (annualGrossPay <= 606251)
                {
                    stateWH = 45534.18M + ((annualGrossPay - 505208) * .1133M);
                }
                else if (annualGrossPay <= 1000000)
                {
                    stateWH = 56982.35M + ((annualGrossPay - 606251) * .1243M);
                }
                else if (annualGrossPay <= 1010417)
                {
                    stateWH = 105925.35M + ((annualGrossPay - 1000000) * .1353M);
                }
                else
                {
                    stateWH = 107334.77M + ((annualGrossPay - 1010417) * .1463M);
                }
            }

            // Any status other than 1 through 5 leaves stateWH at 0, so such calls end at 0.
            // Example: status 1 at 1443.78 with one allowance leaves 1275.48, about 49.06 per
            // period over 26 periods.
            stateWH = stateWH - (numberStateAllowances * 168.30M);

            if (stateWH > 0)
            {
                stateWH = stateWH / annualNumberPayPeriods;
            }
            else
            {
                stateWH = 0;
            }

            return stateWH;
        }
        /// <summary>
        /// Kept California Graduated Withholding Table as function in case needed for
        /// previous payroll
        /// </summary>
        internal static decimal California_PreviousTable(decimal grossPay,
            int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances,
            int numberAdditionalAllows)
        {
            // Follows the same steps as California, with lower cutoffs (18368/36736), lower
            // deductions (5540/11080), its own bracket schedules and a 163.90 per-allowance
            // credit.
            decimal stateWH = 0;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            if (maritalStatus == 1 || maritalStatus == 4 || maritalStatus == 5)
            {
                if (annualGrossPay > 18368)
                {
                    annualGrossPay = annualGrossPay - 5540; //Standard Deduction
                    annualGrossPay = annualGrossPay - (numberAdditionalAllows * 1000);
                }
                else
                {
                    annualGrossPay = 0;
                }

                if (annualGrossPay <= 10756)
                {
                    stateWH = annualGrossPay * .011M;
                }
                else if (annualGrossPay <= 25499)
                {
                    stateWH = 118.32M + ((annualGrossPay - 10756) * .022M);
                }
                else if (annualGrossPay <= 40245)
                {
                    stateWH = 442.67M + ((annualGrossPay - 25499) * .044M);
                }
                else if (annualGrossPay <= 55866)
                {
                    stateWH = 1091.49M + ((annualGrossPay - 40245) * .066M);
                }
                else if (annualGrossPay <= 70606)
                {
                    stateWH = 2122.48M + ((annualGrossPay - 55866) * .088M);
                }
                else if (annualGrossPay <= 360659)
                {
                    stateWH = 3419.60M + ((annualGrossPay - 70606) * .1023M);
                }
                else if (annualGrossPay <= 432787)
                {
                    stateWH = 33092.02M + ((annualGrossPay - 360659) * .1133M);
                }
                else if (annualGrossPay <= 721314)
                {
                    stateWH = 41264.12M + ((annualGrossPay - 432787) * .1243M);
                }
                else if (annualGrossPay <= 1000000)
                {
                    stateWH = 77128.03M + ((annualGrossPay - 721314) * .1353M);
                }
                else
                {
                    stateWH = 114834.25M + ((annualGrossPay - 1000000) * .1463M);
                }
            }
            else if (maritalStatus == 2)
            {
                if (numberStateAllowances != 0 && numberStateAllowances != 1)
                {
                    if (annualGrossPay > 36736)
                    {
                        annualGrossPay = annualGrossPay - 11080;    //Standard Deduction
                        annualGrossPay = annualGrossPay - (numberAdditionalAllows * 1000);
                    }
                    else
                    {
                        annualGrossPay = 0;
                    }
                }
                else
                {
                    if (annualGrossPay > 18368)
                    {
                        annualGrossPay = annualGrossPay - 5540; //Standard Deduction
                        annualGrossPay = annualGrossPay - (numberAdditionalAllows * 1000);
                    }
                    else
                    {
                        annualGrossPay = 0;
                    }
                }

                if (annualGrossPay <= 21512)
                {
                    stateWH = annualGrossPay * .011M;
                }
                else if (annualGrossPay <= 50998)
                {
                    stateWH = 236.63M + ((annualGrossPay - 21512) * .022M);
                }
                else if (annualGrossPay <= 80490)
                {
                    stateWH = 885.32M + ((annualGrossPay - 50998) * .044M);
                }
                else if (annualGrossPay <= 111732)
                {
                    stateWH = 2182.97M + ((annualGrossPay - 80490) * .066M);
                }
                else if (annualGrossPay <= 141212)
                {
                    stateWH = 4244.94M + ((annualGrossPay - 111732) * .088M);
                }
                else if (annualGrossPay <= 721318)
                {
                    stateWH = 6839.18M + ((annualGrossPay - 141212) * .1023M);
                }
                else if (annualGrossPay <= 865574)
                {
                    stateWH = 66184.02M + ((annualGrossPay - 721318) * .1133M);
                }
                else if (annualGrossPay <= 1000000)
                {
                    stateWH = 82528.22M + ((annualGrossPay - 865574) * .1243M);
                }
                else if (annualGrossPay <= 1442628)
                {
                    stateWH = 99237.37M + ((annualGrossPay - 1000000) * .1353M);
                }
                else
                {
                    stateWH = 159124.94M + ((annualGrossPay - 1442628) * .1463M);
                }
            }
            else if (maritalStatus == 3)  // Head of Household
            {
                if (annualGrossPay > 36736)
                {
                    annualGrossPay = annualGrossPay - 11080;    //Standard Deduction
                    annualGrossPay = annualGrossPay - (numberAdditionalAllows * 1000);
                }
                else
                {
                    annualGrossPay = 0;
                }

                if (annualGrossPay <= 21527)
                {
                    stateWH = annualGrossPay * .011M;
                }
                else if (annualGrossPay <= 51000)
                {
                    stateWH = 236.80M + ((annualGrossPay - 21527) * .022M);
                }
                else if (annualGrossPay <= 65744)
                {
                    stateWH = 885.21M + ((annualGrossPay - 51000) * .044M);
                }
                else if (annualGrossPay <= 81364)
                {
                    stateWH = 1533.95M + ((annualGrossPay - 65744) * .066M);
                }
                else if (annualGrossPay <= 96107)
                {
                    stateWH = 2564.87M + ((annualGrossPay - 81364) * .088M);
                }
                else if (annualGrossPay <= 490493)
                {
                    stateWH = 3862.25M + ((annualGrossPay - 96107) * .1023M);
                }
                else if (annualGrossPay <= 588593)
                {
                    stateWH = 44207.94M + ((annualGrossPay - 490493) * .1133M);
                }
                else if (annualGrossPay <= 980987)
                {
                    stateWH = 55322.67M + ((annualGrossPay - 588593) * .1243M);
                }
                else if (annualGrossPay <= 1000000)
                {
                    stateWH = 104097.24M + ((annualGrossPay - 980987) * .1353M);
                }
                else
                {
                    stateWH = 106669.70M + ((annualGrossPay - 1000000) * .1463M);
                }
            }

            // The credit is subtracted after the brackets, so a large allowance count can bring
            // the annual tax to 0.
            stateWH = stateWH - (numberStateAllowances * 163.90M);

            if (stateWH > 0)
            {
                stateWH = stateWH / annualNumberPayPeriods;
            }
            else
            {
                stateWH = 0;
            }

            return stateWH;
        }
        #endregion

        #region Colorado state income tax
        /// <summary>
        /// Applies a flat 4.4% to annual gross minus an annual allowance, defaulting the allowance
        /// by marital status when the caller passes 0. The per-period result is rounded through
        /// PayrollTaxes.RoundNumber to 0 places.
        /// </summary>
        internal static decimal Colorado(decimal grossPay, int annualNumberPayPeriods,
            int maritalStatus, decimal annualAllowance)
        {
            decimal stateWH = 0;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            // Only an allowance of exactly 0 is replaced, so any nonzero value from the caller
            // wins. Statuses outside 1–5 keep 0 and are taxed on the whole annual gross.
            if (annualAllowance == 0)
            {
                switch (maritalStatus)
                { 
                    case 1:
                    case 3:
                    case 4:
                        annualAllowance = 5500;
                        break;
                    case 2:
                    case 5:
                        annualAllowance = 11000;
                        break;
                }
            }

            // Example: 26 periods of 2000 with status 1 give (52000 - 5500) × .044 = 2046 per
            // year, about 78.69 per period before rounding.
            stateWH = (annualGrossPay - annualAllowance) * .044M;

            if (stateWH > 0)
            {
                // Unlike the other states here, rounding is applied to the per-period amount after
                // dividing by the period count.
                stateWH = PayrollTaxes.RoundNumber(stateWH / annualNumberPayPeriods, 0);
            }
            else
            {
                stateWH = 0;
            }

            return stateWH;
        }
        /// <summary>
        /// Kept for possible need on effective previous payroll
        /// </summary>
        internal static decimal Colorado_PreviousTable(decimal grossPay,int annualNumberPayPeriods,
            int maritalStatus, decimal annualAllowance)
        {
            // Same as Colorado but with default allowances of 5000 and 10000. Each 500 of
            // allowance difference changes the annual tax by 22.
            decimal stateWH = 0;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            if (annualAllowance == 0)
            {
                switch (maritalStatus)
                {
                    case 1:
                    case 3:
                    case 4:
                        annualAllowance = 5000;
                        break;
                    case 2:
                    case 5:
                        annualAllowance = 10000;
                        break;
                }
            }

            stateWH = (annualGrossPay - annualAllowance) * .044M;

            if (stateWH > 0)
            {
                stateWH = PayrollTaxes.RoundNumber((stateWH / annualNumberPayPeriods),0);
            }
            else
            {
                stateWH = 0;
            }

            return stateWH;
        }
        #endregion
    }
}
