/*
 * Computes per-pay-period state income tax withholding for Kansas, Kentucky, Louisiana, Maine,
 * Maryland and Massachusetts as static, stateless methods on the partial TaxTables class. Most
 * methods multiply the period's gross pay by the number of pay periods to get an annual figure.
 * They subtract exemption or allowance amounts, apply a flat rate or a bracket table chosen by an
 * integer marital-status code, and divide the annual tax back by the pay periods. Massachusetts
 * differs: it subtracts capped FICA/Medicare and a per-period allowance before annualizing, then
 * subtracts per-period credits after dividing. The *_PreviousTable methods keep the same logic
 * with alternate constants. Maryland adds a county local tax from a table-number lookup and can
 * show a WinForms message box while computing.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.PayrollTax
{
    internal partial class TaxTables
    {      
          
         #region Kansas

        /// <summary>
        /// Returns the Kansas withholding for one pay period. Marital codes 1, 3 and 4 use the
        /// single exemption and bracket table; every other code, including 0 and any unknown value,
        /// falls to the married branches. A zero or negative allowance count deducts nothing, so
        /// the whole annualized gross is taxed. The result is never negative.
        /// </summary>
        internal static decimal Kansas(decimal grossPay, int annualNumberPayPeriods,
                                    int maritalStatus, int numberStateAllowances)
        {
            decimal taxValue = 0;
            // Annualizes the period's gross: for example, 2000 per period with 26 periods gives
            // 52000. All exemption and bracket constants below are annual amounts.
            decimal taxableGross = grossPay * annualNumberPayPeriods;

            // First pass: subtract exemptions from the annual gross. Single-type filers get one
            // basic exemption for the first allowance and 2320 for each further allowance.
            switch (maritalStatus)
            {
                case 1:   // Single, Head of Household
                case 3:   // Married Filing Separate
                case 4:   // Single, Head of Household
                    {
                        // Worked example: single, 2 allowances, 52000 annual gives 52000 - 9160 -
                        // 1 * 2320 = 40520 taxable.
                        if (numberStateAllowances == 1)
                        {
                            // Deduct Basic Exemption for Single
                            taxableGross = taxableGross - 9160;
                        }
                        else if (numberStateAllowances > 1)
                        {
                            // Deduct Basic Exemption and Number of Dependents 
                            taxableGross = taxableGross - 9160 - (numberStateAllowances - 1) * 2320;
                        }

                        break;
                    }
                // In the married branch, the first two allowances are each worth 9160, shown as
                // 18320 together. Each allowance past the second adds 2320, so 4 allowances remove
                // 18320 + 2 * 2320 = 23000.
                default:
                    {
                        if (numberStateAllowances == 1)
                        {
                            // Deduct Basic Exemption for Married
                            taxableGross = taxableGross - 9160;
                        }
                        else if (numberStateAllowances == 2)
                        {
                            // Deduct Basic Exemption for Married plus one
                            taxableGross = taxableGross - 18320;
                        }
                        else if (numberStateAllowances > 2)
                        {
                            taxableGross = taxableGross - 18320 - (numberStateAllowances - 2) * 2320;
                        }

                        break;
                    }
            } // switch

            // Second pass: apply the bracket table to the reduced annual amount. taxableGross can
            // be negative here, and then it lands in the zero bracket.
            switch (maritalStatus)
            {
                case 1:   // Single, Head of Household
                case 3:   // Married Filing Separate
                case 4:   // Single, Head of Household
                    {
                        // The bracket bases are continuous: (26605 - 3605) * 0.052 = 1196, which
                        // is the fixed part of the top bracket.
                        if (taxableGross <= 3605)
                        {
                            taxValue = 0;
                        }
                        else if (taxableGross <= 26605)
                        {
                            taxValue = (taxableGross - 3605) * 0.0520M;
                        }
                        else
                        {
                            // Continuing the example: 1196 + (40520 - 26605) * 0.0558 = 1196 +
                            // 776.457 = 1972.457 annual tax.
                            taxValue = 1196 + (taxableGross - 26605) * 0.0558M;
                        }

                        break;
                    }
                default:
                    {
                        // The married table uses doubled thresholds. Its top base 2392 equals
                        // (54240 - 8240) * 0.052, so the brackets join without a step.
                        if (taxableGross <= 8240)
                        {
                            taxValue = 0;
                        }
                        else if (taxableGross <= 54240)
                        {
                            taxValue = (taxableGross - 8240) * 0.0520M;
                        }
                        else
                        {
                            taxValue = 2392 + (taxableGross - 54240) * 0.0558M;
                        }

                        break;
                    }
            } // switch

            // Only a positive annual tax is spread over the pay periods. Zero stays zero, and this
            // also protects the division from a zero-tax case.
            if (taxValue > 0)
            {
                // Example: 1972.457 / 26 = 75.8637..., which is then passed through
                // PayrollTaxes.RoundNumber with 0 as its second argument. Kentucky and Louisiana
                // skip this call and return the unrounded quotient.
                taxValue = PayrollTaxes.RoundNumber(taxValue / annualNumberPayPeriods, 0);
            }
            else
            {
                taxValue = 0;
            }

            return taxValue;
        }

        #endregion

        #region Kentucky

        /// <summary>
        /// Returns Kentucky withholding per period as a flat 3.5% of annualized gross, after a
        /// fixed 3360 deduction. The allowance count does not change the result. Example: 1000
        /// weekly (52 periods) gives (52000 - 3360) * 0.035 = 1702.40 a year, or 32.738... per
        /// period, returned without rounding.
        /// </summary>
        internal static decimal Kentucky(decimal grossPay, int annualNumberPayPeriods,
                                    int numberStateAllowances)
        {
            decimal taxValue = 0;
            decimal taxableGross = grossPay * annualNumberPayPeriods;

            taxableGross = taxableGross - 3360;//Reduced the income allowed by $960 (2025)
            taxValue = taxableGross * 0.035M;

            if (taxValue > 0)
            {
                // When the annual gross is at or below the deduction, taxValue is zero or
                // negative, and the else branch returns 0.
                taxValue = taxValue / annualNumberPayPeriods;
            }
            else
            {
                taxValue = 0;
            }

            return taxValue;
        }

        /// <summary>
        /// Same flat-rate shape as Kentucky, but with a 3270 deduction and a 4% rate. Example:
        /// 52000 annual gives (52000 - 3270) * 0.04 = 1949.20 a year, or 37.4846... per period for
        /// 52 periods.
        /// </summary>
        internal static decimal Kentucky_PreviousTable(decimal grossPay, int annualNumberPayPeriods,
                                    int numberStateAllowances)
        {
            decimal taxValue = 0;
            decimal taxableGross = grossPay * annualNumberPayPeriods;

            taxableGross = taxableGross - 3270;//retained the income allowed $ (2022)
            taxValue = taxableGross * 0.04M;

            if (taxValue > 0)
            {
                taxValue = taxValue / annualNumberPayPeriods;
            }
            else
            {
                taxValue = 0;
            }

            return taxValue;
        }
        #endregion

        #region Louisiana
        /// <summary>
        /// Returns Louisiana withholding per period as a flat 3.09% of annualized gross, after a
        /// single basic exemption. Only codes 1 and 4 count as single. Code 3 and every other code
        /// take the larger married exemption. The exemption applies only when at least one
        /// allowance is claimed, and extra allowances add nothing.
        /// </summary>
        internal static decimal Louisiana(decimal grossPay, int annualNumberPayPeriods,
                                    int maritalStatus, int numberStateAllowances)
        {
            decimal taxValue = 0;
            decimal taxableGross = grossPay * annualNumberPayPeriods;

            // Example: code 1, 24 periods, 2500 gross gives 60000 annual; with one or more
            // allowances, 60000 - 12875 = 47125 taxable.
            switch (maritalStatus)
            {
                case 1:   // Single, Head of Household
                case 4:   // Single, Head of Household
                    {
                        if (numberStateAllowances > 0)
                        {
                            // Deduct Basic Exemption for Single
                            taxableGross = taxableGross - 12875;
                        }

                        break;
                    }
                default:
                    {
                        if (numberStateAllowances > 0)
                        {
                            // Deduct Basic Exemption for Married
                            taxableGross = taxableGross - 25750;
                        }

                        break;
                    };
            } // switch

            // Continuing: 47125 * 0.0309 = 1456.1625 annual. Divided by 24 in the next step, this
            // gives 60.673... per period, returned unrounded.
            taxValue = taxableGross * 0.0309M;

            // A negative taxable amount, such as married 20000 minus 25750, gives negative tax. It
            // is clamped to 0 here instead of being divided.
            if (taxValue > 0)
            {
                taxValue = taxValue / annualNumberPayPeriods;
            }
            else
            {
                taxValue = 0;
            }

            return taxValue;
        }

        /// <summary>
        /// Same logic as Louisiana, with smaller basic exemptions: 12500 for single and 25000 for
        /// married. The rate is also 3.09%.
        /// </summary>
        internal static decimal Louisiana_PreviousTable(decimal grossPay, int annualNumberPayPeriods,
                                    int maritalStatus, int numberStateAllowances)
        {
            decimal taxValue = 0;
            decimal taxableGross = grossPay * annualNumberPayPeriods;

            switch (maritalStatus)
            {
                case 1:   // Single, Head of Household
                case 4:   // Single, Head of Household
                    {
                        if (numberStateAllowances > 0)
                        {
                            // Deduct Basic Exemption for Single
                            taxableGross = taxableGross - 12500;
                        }

                        break;
                    }
                default:
                    {
                        if (numberStateAllowances > 0)
                        {
                            // Deduct Basic Exemption for Married
                            taxableGross = taxableGross - 25000;
                        }

                        break;
                    };
            } // switch

            taxValue = taxableGross * 0.0309M;

            if (taxValue > 0)
            {
                taxValue = taxValue / annualNumberPayPeriods;
            }
            else
            {
                taxValue = 0;
            }

            return taxValue;
        }
        #endregion

        #region Maine
        /// <summary>
        /// Returns Maine withholding per period. It subtracts a per-allowance amount and a
        /// phase-out deduction from the annualized gross, then applies a three-bracket table. Codes
        /// 1, 3 and 4 use the single tables. Codes 2 and 5 use the married tables. Any other code
        /// leaves both phaseOut and taxValue at 0, so the method returns 0.
        /// </summary>
        internal static decimal Maine(decimal grossPay, int annualNumberPayPeriods, 
                            int maritalStatus, int numberStateAllowances)
        {
            decimal taxValue = 0;
            decimal phaseOut = 0;
            decimal excessGross = 0;
            decimal taxableGross = grossPay * annualNumberPayPeriods;
            // Allowance deduction of 5300 per allowance, as an annual amount. With 0 allowances
            // nothing is removed; with 2 allowances, 10600 is removed.
            decimal worksheetComb = numberStateAllowances * 5300;

            // Computes the phase-out deduction. It is the full amount up to a lower income limit
            // and falls linearly to zero at an upper limit 75000 higher (single) or 150000 higher
            // (married).
            switch (maritalStatus)
            {
                case 1:   // Single, Head of Household
                case 3:   // Married Filing Separate
                case 4:   // Single, Head of Household
                    {
                        if (taxableGross <= 102250)
                        {
                            phaseOut = 12450;
                        }
                        else if (taxableGross < 177250)
                        {
                            // Linear interpolation. Example: taxableGross 139750 gives 12450 *
                            // (177250 - 139750) / 75000 = 12450 * 0.5 = 6225. Multiplying before
                            // dividing keeps decimal precision.
                            phaseOut = 12450 * (177250 - taxableGross) / 75000;
                        }
                        else
                        {
                            phaseOut = 0M;
                        }

                        break;
                    }
                default:
                    {
                        // Inside default, codes other than 2 and 5 leave phaseOut at 0. The
                        // matching check in the bracket switch then leaves taxValue 0.
                        if (maritalStatus == 2 || maritalStatus == 5)
                        {
                            if (taxableGross <= 204550)
                            {
                                phaseOut = 27750;
                            }
                            else if (taxableGross < 354550)
                            {
                                phaseOut = 27750 * (354550 - taxableGross) / 150000;
                            }
                            else
                            {
                                phaseOut = 0M;
                            }
                        }
                    }; break;
            } // switch

            // excessGross can go negative for low earners. A negative value falls into the first
            // bracket, gives a negative tax, and is clamped to 0 at the end.
            excessGross = taxableGross - worksheetComb - phaseOut;

            // Applies the bracket table. Each fixed base is the tax on the lower brackets, rounded
            // to whole dollars: 27400 * 0.058 = 1589.2 becomes 1589, and 1589 + 37450 * 0.0675 =
            // 4116.875 becomes 4117.
            switch (maritalStatus)
            {
                case 1:   // Single, Head of Household
                case 3:   // Married Filing Separate
                case 4:   // Single, Head of Household
                    {
                        if (excessGross < 27400)
                        {
                            taxValue = excessGross * 0.058M;
                        }
                        else if (excessGross < 64850)
                        {
                            // Example: single, 26 periods, 2000 gross, 1 allowance gives 52000 -
                            // 5300 - 12450 = 34250 excess. That yields 1589 + 6850 * 0.0675 =
                            // 2051.375 annual, or 78.899... per period before rounding.
                            taxValue = 1589 + (excessGross - 27400) * 0.0675M;
                        }
                        else
                        {
                            taxValue = 4117 + (excessGross - 64850) * 0.0715M;
                        }

                        break;
                    }
                default:
                    {
                        // Married brackets: 54850 * 0.058 = 3181.3 gives base 3181, and 3181 +
                        // 74900 * 0.0675 = 8236.75 gives base 8237.
                        if (maritalStatus == 2 || maritalStatus == 5)
                        {
                            if (excessGross < 54850)
                            {
                                taxValue = excessGross * 0.058M;
                            }
                            else if (excessGross < 129750)
                            {
                                taxValue = 3181 + (excessGross - 54850) * 0.0675M;
                            }
                            else
                            {
                                taxValue = 8237 + (excessGross - 129750) * 0.0715M;
                            }
                        }

                        break;
                    }
            } // switch

            // Only a positive annual tax is divided and passed to PayrollTaxes.RoundNumber with 0
            // as its second argument. Zero or negative tax returns 0.
            if (taxValue > 0)
            {
                taxValue = PayrollTaxes.RoundNumber(taxValue / annualNumberPayPeriods, 0);
            }
            else
            {
                taxValue = 0;
            }

            return taxValue;
        }

        /// <summary>
        /// Same phase-out, allowance and bracket steps as Maine, with its own constants. The
        /// allowance amount is 5150. The phase-out is 12150 for single and 27150 for married. The
        /// income limits and bracket thresholds are slightly lower.
        /// </summary>
        internal static decimal Maine_PreviousTable(decimal grossPay, int annualNumberPayPeriods,
                            int maritalStatus, int numberStateAllowances)
        {
            decimal taxValue = 0;
            decimal phaseOut = 0;
            decimal excessGross = 0;
            decimal taxableGross = grossPay * annualNumberPayPeriods;
            decimal worksheetComb = numberStateAllowances * 5150; //changed from 4850 to 5150 effective 01-01-25

            switch (maritalStatus)
            {
                case 1:   // Single, Head of Household
                case 3:   // Married Filing Separate
                case 4:   // Single, Head of Household
                    {
                        // The single phase-out runs from full at 100000 down to zero at 175000.
                        // Example: 137500 gives 12150 * 37500 / 75000 = 6075.
                        if (taxableGross <= 100000)//changed from 99000 to 100000 effective 01-01-25
                        {
                            phaseOut = 12150; //changed from 11700 to 12150 effective 01-01-25
                        }
                        else if (taxableGross < 175000)//changed from 173000 to 175000 effective 01-01-25
                        {
                            phaseOut = 12150 * (175000 - taxableGross) / 75000; //changed from 11700 to 12150 effective 01-01-25
                        }
                        else
                        {
                            phaseOut = 0M;
                        }

                        break;
                    }
                default:
                    {
                        if (maritalStatus == 2 || maritalStatus == 5)
                        {
                            if (taxableGross <= 200050)//changed from 198000 to 200050 effective 01-01-25
                            {
                                phaseOut = 27150;  //changed from 26150 to 27150 effective 01-01-25
                            }
                            else if (taxableGross < 350050)//changed from 346000 to 350050 effective 01-01-25
                            {
                                phaseOut = 27150 * (350050 - taxableGross) / 150000;//changed from 26150 to 27150 effective 01-01-25
                            }
                            else
                            {
                                phaseOut = 0M;
                            }
                        }
                    }; break;
            } // switch

            // Example: single, 52000 annual, 2 allowances gives 52000 - 10300 - 12150 = 29550,
            // which falls in the middle bracket.
            excessGross = taxableGross - worksheetComb - phaseOut;

            switch (maritalStatus)
            {
                case 1:   // Single, Head of Household
                case 3:   // Married Filing Separate
                case 4:   // Single, Head of Household
                    {
                        // Continuing: 1554 + (29550 - 26800) * 0.0675 = 1554 + 185.625 = 1739.625
                        // annual tax.
                        if (excessGross < 26800)
                        {
                            taxValue = excessGross * 0.058M;
                        }
                        else if (excessGross < 63450)//Changed from 61300 to 63450 effective 01-01-25
                        {
                            taxValue = 1554 + (excessGross - 26800) * 0.0675M; //Changed from 1416 to 1554 effective 01-01-25
                        }
                        else
                        {
                            taxValue = 4028 + (excessGross - 63450) * 0.0715M; //Changed from 3820 to 4028 effective 01-01-25
                        }

                        break;
                    }
                default:
                    {
                        // As in Maine, codes outside 2 and 5 in the default branch leave taxValue
                        // 0 and the method returns 0.
                        if (maritalStatus == 2 || maritalStatus == 5)
                        {
                            if (excessGross < 53600)//Changed from 52850 to 53600 effective 01-01-25
                            {
                                taxValue = excessGross * 0.058M;
                            }
                            else if (excessGross < 126900) //Changed from122600 to 126900 effective 01-01-25
                            {
                                taxValue = 3109 + (excessGross - 53600) * 0.0675M;//changed effective 01-01-25
                            }
                            else
                            {
                                taxValue = 8057 + (excessGross - 126900) * 0.0715M; //Changed from 7641 to 8057 effective 01-01-25 
                            }
                        }

                        break;
                    }
            } // switch

            // Divides by the pay periods and rounds the same way as Maine; non-positive tax
            // returns 0.
            if (taxValue > 0)
            {
                taxValue = PayrollTaxes.RoundNumber(taxValue / annualNumberPayPeriods, 0);
            }
            else
            {
                taxValue = 0;
            }

            return taxValue;
        }
        #endregion

        #region Maryland
        /// <summary>
        /// Returns Maryland withholding per period, combining state tax with a county local tax.
        /// Annual gross under 5000 returns 0 outright. When MDResDEWage is true, a flat 3.3% is
        /// used and no local tax is added. isPreviousTable only picks which county lookup supplies
        /// the local rate. The result is not rounded.
        /// </summary>
        internal static decimal Maryland(decimal grossPay, int annualNumberPayPeriods,
                                    int maritalStatus, int numberStateAllowances, int tableNumber, decimal employeeNumber, bool MDResDEWage, bool isPreviousTable = false)
        {
            decimal taxValue = 0;
            decimal taxValueLocal = 0;
            // The local tax uses the county rate minus this 2.25% figure. Counties at 0.0225
            // therefore contribute no local tax.
            decimal stdDeduction = 0.0225M;
            decimal taxableGross = grossPay * annualNumberPayPeriods;
            // The 5000 test is on the annualized gross before any deduction. Example: 180 weekly
            // gives 9360 and is taxed; 90 weekly gives 4680 and returns 0.
            if (taxableGross >= 5000)
            {
                // Deduct Standard Deduction
                taxableGross = taxableGross - 3400;//$3400 (2025) - $3350 (2024) - $3400 (2023) - $3350 (2022) - $3200 (2021) - $3000 (2020)

                // Deduct Exemption
                taxableGross = taxableGross - (numberStateAllowances * 3200);//$3200 (2020)

                // After the 3400 standard deduction and 3200 per allowance, a zero or negative
                // remainder skips all tax and the method returns 0.
                if (taxableGross > 0)
                {
                    // This branch skips both the bracket table and the county lookup, so
                    // tableNumber and maritalStatus are ignored.
                    if (MDResDEWage)
                    {
                        taxValue = taxableGross * 0.033M;
                    }
                    else
                    {
                        // Codes 2, 3 and 5 use the joint brackets; codes 1 and 4 use the single
                        // brackets. Any other code matches no case and leaves state tax at 0,
                        // though the local tax is still computed.
                        switch (maritalStatus)
                        {
                            case 2:   // Married
                            case 3:   // Married Filing Separate
                            case 5:   // Qualified widow(er)
                                {
                                    // Each fixed base is the tax on all lower brackets. For
                                    // example, 150000 * 0.07 = 10500 and 10500 + 25000 * 0.0725 =
                                    // 12312.50, so the brackets join without a step.
                                    if (taxableGross <= 150000)
                                    {
                                        taxValue = taxableGross * 0.07M;
                                    }
                                    else if (taxableGross <= 175000)
                                    {
                                        taxValue = 10500 + (taxableGross - 150000) * 0.0725M;
                                    }
                                    else if (taxableGross <= 225000)
                                    {
                                        taxValue = 12312.50M + (taxableGross - 175000) * 0.075M;
                                    }
                                    else if (taxableGross <= 300000)
                                    {
                                        taxValue = 16062.50M + (taxableGross - 225000) * 0.0775M;
                                    }
                                    else if (taxableGross <= 600000)
                                    {
                                        taxValue = 21875 + (taxableGross - 300000) * 0.08M;
                                    }
                                    else if (taxableGross <= 1200000)
                                    {
                                        taxValue = 45875 + (taxableGross - 600000) * 0.085M;
                                    }
                                    else
                                    {
                                        taxValue = 96875 + (taxableGross - 1200000) * 0.0875M;
                                    }

                                    break;
                                }
                            // Single example: 26 periods at 3000 gives 78000 - 3400 - 3200 (1
                            // allowance) = 71400. That is under 100000, so state tax is 71400 *
                            // 0.07 = 4998.
                            case 1:   // Single
                            case 4:   // Single, Head of Household
                                {
                                    if (taxableGross <= 100000)
                                    {
                                        taxValue = taxableGross * 0.07M;
                                    }
                                    else if (taxableGross <= 125000)
                                    {
                                        taxValue = 7000 + (taxableGross - 100000) * 0.0725M;
                                    }
                                    else if (taxableGross <= 150000)
                                    {
                                        taxValue = 8812.50M + (taxableGross - 125000) * 0.075M;
                                    }
                                    else if (taxableGross <= 250000)
                                    {
                                        taxValue = 10687.50M + (taxableGross - 150000) * 0.0775M;
                                    }
                                    else if (taxableGross <= 500000)
                                    {
                                        taxValue = 18437.50M + (taxableGross - 250000) * 0.08M;
                                    }
                                    else if (taxableGross <= 1000000)
                                    {
                                        taxValue = 38437.50M + (taxableGross - 500000) * 0.085M;
                                    }
                                    else
                                    {
                                        taxValue = 80937.50M + (taxableGross - 1000000) * 0.0875M;
                                    }

                                    break;
                                }
                        } // switch

                        // The local rate is looked up with the post-deduction taxableGross and
                        // marital code. Graduated counties need both values to blend their
                        // brackets.
                        decimal localTaxRate;
                        if (isPreviousTable)
                        {
                            localTaxRate = Maryland_GetLocalTaxRateForCounty_PreviousTable(tableNumber, taxableGross, maritalStatus);
                        }
                        else
                        {
                            localTaxRate = Maryland_GetLocalTaxRateForCounty(tableNumber, taxableGross, maritalStatus);
                        }

                        // A rate of 0 is the lookup's signal for an unknown table number. The
                        // message box interrupts the run for each such call, and only the state
                        // portion is withheld.
                        if (localTaxRate == 0)
                        {
                            MessageBox.Show("Reminder: No valid Table# was entered for Maryland state tax for Employee# "
                                + employeeNumber.ToString() + ". Maryland state income tax will be computed at the non-resident rate.",
                                Application.ProductName);
                        }
                        else
                        {
                            // Continuing the example: table 58 returns 0.032, so local tax is
                            // 71400 * (0.032 - 0.0225) = 678.30.
                            decimal localTax = (taxableGross * (localTaxRate - stdDeduction));
                            taxValueLocal = localTax;
                        }
                    }
                }

                // Both parts are clamped at zero separately. A county rate below 0.0225 would
                // otherwise give a negative local tax that reduces the state tax.
                if (taxValue < 0)
                {
                    taxValue = 0;
                }

                if (taxValueLocal < 0)
                {
                    taxValueLocal = 0;
                }

                // Example total: (4998 + 678.30) / 26 = 218.319... per period, returned unrounded.
                // For an annual gross under 5000 this division is skipped and 0 is returned.
                taxValue = (taxValue + taxValueLocal) / annualNumberPayPeriods;
            }
            

            return taxValue;
        }

        /// <summary>
        /// Mirrors Maryland but subtracts a 3350 standard deduction. isPreviousTable defaults to
        /// true, so the previous county lookup is used unless the caller passes false. The
        /// brackets, 3.3% flat rate, exemption and message box are the same.
        /// </summary>
        internal static decimal Maryland_PreviousTable(decimal grossPay, int annualNumberPayPeriods,
                                    int maritalStatus, int numberStateAllowances, int tableNumber, decimal employeeNumber, bool MDResDEWage, bool isPreviousTable = true)
        {
            decimal taxValue = 0;
            decimal taxValueLocal = 0;
            decimal stdDeduction = 0.0225M;
            decimal taxableGross = grossPay * annualNumberPayPeriods;
            // The same 5000 annualized-gross floor applies before any deduction.
            if (taxableGross >= 5000)
            {
                // Deduct Standard Deduction
                taxableGross = taxableGross - 3350;

                // Deduct Exemption
                taxableGross = taxableGross - (numberStateAllowances * 3200);//$3200 (2020)

                if (taxableGross > 0)
                {
                    if (MDResDEWage)
                    {
                        taxValue = taxableGross * 0.033M;
                    }
                    else
                    {
                        switch (maritalStatus)
                        {
                            case 2:   // Married
                            case 3:   // Married Filing Separate
                            case 5:   // Qualified widow(er)
                                {
                                    if (taxableGross <= 150000)
                                    {
                                        taxValue = taxableGross * 0.07M;
                                    }
                                    else if (taxableGross <= 175000)
                                    {
                                        taxValue = 10500 + (taxableGross - 150000) * 0.0725M;
                                    }
                                    else if (taxableGross <= 225000)
                                    {
                                        taxValue = 12312.50M + (taxableGross - 175000) * 0.075M;
                                    }
                                    else if (taxableGross <= 300000)
                                    {
                                        taxValue = 16062.50M + (taxableGross - 225000) * 0.0775M;
                                    }
                                    else if (taxableGross <= 600000)
                                    {
                                        taxValue = 21875 + (taxableGross - 300000) * 0.08M;
                                    }
                                    else if (taxableGross <= 1200000)
                                    {
                                        taxValue = 45875 + (taxableGross - 600000) * 0.085M;
                                    }
                                    else
                                    {
                                        taxValue = 96875 + (taxableGross - 1200000) * 0.0875M;
                                    }

                                    break;
                                }
                            case 1:   // Single
                            case 4:   // Single, Head of Household
                                {
                                    if (taxableGross <= 100000)
                                    {
                                        taxValue = taxableGross * 0.07M;
                                    }
                                    else if (taxableGross <= 125000)
                                    {
                                        taxValue = 7000 + (taxableGross - 100000) * 0.0725M;
                                    }
                                    else if (taxableGross <= 150000)
                                    {
                                        taxValue = 8812.50M + (taxableGross - 125000) * 0.075M;
                                    }
                                    else if (taxableGross <= 250000)
                                    {
                                        taxValue = 10687.50M + (taxableGross - 150000) * 0.0775M;
                                    }
                                    else if (taxableGross <= 500000)
                                    {
                                        taxValue = 18437.50M + (taxableGross - 250000) * 0.08M;
                                    }
                                    else if (taxableGross <= 1000000)
                                    {
                                        taxValue = 38437.50M + (taxableGross - 500000) * 0.085M;
                                    }
                                    else
                                    {
                                        taxValue = 80937.50M + (taxableGross - 1000000) * 0.0875M;
                                    }

                                    break;
                                }
                        } // switch

                        decimal localTaxRate;
                        // Because of the default, a caller that omits this argument gets
                        // Maryland_GetLocalTaxRateForCounty_PreviousTable. The reverse holds for
                        // Maryland.
                        if (isPreviousTable)
                        {
                            localTaxRate = Maryland_GetLocalTaxRateForCounty_PreviousTable(tableNumber, taxableGross, maritalStatus);
                        }
                        else
                        {
                            localTaxRate = Maryland_GetLocalTaxRateForCounty(tableNumber, taxableGross, maritalStatus);
                        }

                        if (localTaxRate == 0)
                        {
                            MessageBox.Show("Reminder: No valid Table# was entered for Maryland state tax for Employee# "
                                + employeeNumber.ToString() + ". Maryland state income tax will be computed at the non-resident rate.",
                                Application.ProductName);
                        }
                        else
                        {
                            decimal localTax = (taxableGross * (localTaxRate - stdDeduction));
                            taxValueLocal = localTax;
                        }
                    }
                }

                if (taxValue < 0)
                {
                    taxValue = 0;
                }

                if (taxValueLocal < 0)
                {
                    taxValueLocal = 0;
                }

                taxValue = (taxValue + taxValueLocal) / annualNumberPayPeriods;
            }


            return taxValue;
        }

        /// <summary>
        /// Maps a county table number to the local rate that Maryland multiplies by taxableGross.
        /// Most counties return a flat rate. Anne Arundel (50) and Dorchester (74) are graduated:
        /// they return the total bracketed tax divided by taxableGross, an effective blended rate.
        /// Any unlisted number returns 0, which callers read as an invalid table.
        /// </summary>
        internal static decimal Maryland_GetLocalTaxRateForCounty(int tableNumber, decimal taxableGross, int maritalStatus)
        {
            decimal bracketTwoLimit = 0;
            decimal bracketThreeLimit = 0;
            decimal bracketFourLimit = 0;

            switch (tableNumber)
            {
                case 70: return 0.032M; // Allegany County
                // Codes 1 and 4 use the single bracket limits; every other code, including 3, uses
                // the married limits.
                case 50: // Anne Arundel County
                    if (maritalStatus == 1 || maritalStatus == 4) // single
                    {
                        bracketTwoLimit = 50000;
                        bracketThreeLimit = 400000;
                    }
                    else // married
                    {
                        bracketTwoLimit = 75000;
                        bracketThreeLimit = 480000;
                    }

                    // The zero check guards the divisions below. Maryland itself only calls this
                    // when taxableGross is positive.
                    if (taxableGross == 0)
                    {
                        return 0.032M;
                    }
                    else if (taxableGross <= bracketTwoLimit)
                    {
                        return 0.0270M;
                    }
                    else if (taxableGross <= bracketThreeLimit)
                    {
                        // Blended rate example: single, 100000 gives (0.027 * 50000 + 0.0294 *
                        // 50000) / 100000 = (1350 + 1470) / 100000 = 0.0282. Maryland then takes
                        // 100000 * (0.0282 - 0.0225) = 570 local.
                        return (0.0270M * bracketTwoLimit + 0.0294M * (taxableGross - bracketTwoLimit)) / taxableGross;
                    }
                    else
                    {
                        // Above the third limit, the top 3.2% applies only to the excess. Married
                        // at 580000 gives (2025 + 11907 + 3200) / 580000, about 0.02954.
                        return (0.0270M * bracketTwoLimit + 0.0294M * (bracketThreeLimit - bracketTwoLimit)
                            + 0.0320M * (taxableGross - bracketThreeLimit)) / taxableGross;
                    }
                case 78: return 0.032M; // Baltimore City
                case 55: return 0.032M; // Baltimore County
                case 51: return 0.032M;
                case 53: return 0.032M; // Calvert County
                case 66: return 0.0305M; // Caroline County
                case 64: return 0.0275M; // Carroll County
                case 72: return 0.0305M; // Cecil County
                case 52: return 0.033M; // Charels County
                // Dorchester uses four brackets. The second limit is 25000 for both filing types;
                // the upper limits are wider for married.
                case 74: // Dorchester County
                    if (taxableGross == 0)
                    {
                        return 0.0296M;
                    }
                    else
                    {
                        if (maritalStatus == 1 || maritalStatus == 4) // single
                        {
                            bracketTwoLimit = 25000;
                            bracketThreeLimit = 50000;
                            bracketFourLimit = 150000;
                        }
                        else // married
                        {
                            bracketTwoLimit = 25000;
                            bracketThreeLimit = 100000;
                            bracketFourLimit = 250000;
                        }

                        // Example: single, 40000 gives (0.0225 * 25000 + 0.0275 * 15000) / 40000 =
                        // 975 / 40000 = 0.024375. That leaves only 0.000125 above the 0.0225
                        // offset, or 5 of local tax.
                        if (taxableGross == 0)
                        {
                            return 0.032M;
                        }
                        else if (taxableGross <= bracketTwoLimit)
                        {
                            return 0.0225M;
                        }
                        else if (taxableGross <= bracketThreeLimit)
                        {
                            // At or below 25000 the blended rate is 0.0225, so Maryland's local
                            // tax for such incomes comes out to 0.
                            return (0.0225M * bracketTwoLimit + 0.0275M * (taxableGross - bracketTwoLimit)) / taxableGross;
                        }
                        else if (taxableGross <= bracketFourLimit)
                        {
                            return (0.0225M * bracketTwoLimit + 0.0275M * (bracketThreeLimit - bracketTwoLimit)
                                + 0.0296M * (taxableGross - bracketThreeLimit)) / taxableGross;
                        }
                        else
                        {
                            return (0.0225M * bracketTwoLimit + 0.0275M * (bracketThreeLimit - bracketTwoLimit)
                                + 0.0296M * (bracketFourLimit - bracketThreeLimit) + 0.0320M * (taxableGross - bracketFourLimit)) / taxableGross;
                        }
                    }
                case 54: return 0.0265M; // Frederick County
                case 76: return 0.0310M; // Garrett County
                case 48: return 0.032M; // Harford County
                case 49: return 0.033M; // Howard County
                case 56: return 0.032M; // Kent County
                case 58: return 0.032M; // Montgomery County
                case 68: return 0.032M; // Prince Georges County
                case 80: return 0.032M; // Queen Annes County
                case 60: return 0.032M; // St. Marys County
                case 35: return 0.024M; // Somerset County
                case 62: return 0.030M; // Talbot County
                case 82: return 0.032M; // Washington County
                case 20: return 0.0225M; // Wicomico County
                case 10: return 0.0225M; // Worcester County
                // 0 means unknown table. Maryland and Maryland_PreviousTable both treat it as "no
                // local tax" and show a reminder.
                default: return 0.0M;
            }
        }

        /// <summary>
        /// Same mapping and blended-rate logic as Maryland_GetLocalTaxRateForCounty. Allegany (70)
        /// returns 0.0305 instead of 0.032, and Howard (49) returns 0.032 instead of 0.033. All
        /// other entries match.
        /// </summary>
        internal static decimal Maryland_GetLocalTaxRateForCounty_PreviousTable(int tableNumber, decimal taxableGross, int maritalStatus)
        {
            decimal bracketTwoLimit = 0;
            decimal bracketThreeLimit = 0;
            decimal bracketFourLimit = 0;

            switch (tableNumber)
            {
                // Allegany is the first of two entries whose rates differ from
                // Maryland_GetLocalTaxRateForCounty.
                case 70: return 0.0305M; // Allegany County
                case 50: // Anne Arundel County
                    if (maritalStatus == 1 || maritalStatus == 4) // single
                    {
                        bracketTwoLimit = 50000;
                        bracketThreeLimit = 400000;
                    }
                    else // married
                    {
                        bracketTwoLimit = 75000;
                        bracketThreeLimit = 480000;
                    }

                    if (taxableGross == 0)
                    {
                        return 0.032M;
                    }
                    else if (taxableGross <= bracketTwoLimit)
                    {
                        return 0.0270M;
                    }
                    else if (taxableGross <= bracketThreeLimit)
                    {
                        return (0.0270M * bracketTwoLimit + 0.0294M * (taxableGross - bracketTwoLimit)) / taxableGross;
                    }
                    else
                    {
                        return (0.0270M * bracketTwoLimit + 0.0294M * (bracketThreeLimit - bracketTwoLimit)
                            + 0.0320M * (taxableGross - bracketThreeLimit)) / taxableGross;
                    }
                case 78: return 0.032M; // Baltimore City
                case 55: return 0.032M; // Baltimore County
                case 51: return 0.032M;
                case 53: return 0.032M; // Calvert County
                case 66: return 0.0305M; // Caroline County
                case 64: return 0.0275M; // Carroll County
                case 72: return 0.0305M; // Cecil County
                case 52: return 0.033M; // Charels County
                case 74: // Dorchester County
                    if (taxableGross == 0)
                    {
                        return 0.0296M;
                    }
                    else
                    {
                        if (maritalStatus == 1 || maritalStatus == 4) // single
                        {
                            bracketTwoLimit = 25000;
                            bracketThreeLimit = 50000;
                            bracketFourLimit = 150000;
                        }
                        else // married
                        {
                            bracketTwoLimit = 25000;
                            bracketThreeLimit = 100000;
                            bracketFourLimit = 250000;
                        }

                        if (taxableGross == 0)
                        {
                            return 0.032M;
                        }
                        else if (taxableGross <= bracketTwoLimit)
                        {
                            return 0.0225M;
                        }
                        else if (taxableGross <= bracketThreeLimit)
                        {
                            return (0.0225M * bracketTwoLimit + 0.0275M * (taxableGross - bracketTwoLimit)) / taxableGross;
                        }
                        else if (taxableGross <= bracketFourLimit)
                        {
                            return (0.0225M * bracketTwoLimit + 0.0275M * (bracketThreeLimit - bracketTwoLimit)
                                + 0.0296M * (taxableGross - bracketThreeLimit)) / taxableGross;
                        }
                        else
                        {
                            return (0.0225M * bracketTwoLimit + 0.0275M * (bracketThreeLimit - bracketTwoLimit)
                                + 0.0296M * (bracketFourLimit - bracketThreeLimit) + 0.0320M * (taxableGross - bracketFourLimit)) / taxableGross;
                        }
                    }
                case 54: return 0.0265M; // Frederick County
                case 76: return 0.0310M; // Garrett County
                case 48: return 0.032M; // Harford County
                // Howard is the second entry that differs from Maryland_GetLocalTaxRateForCounty.
                case 49: return 0.032M; // Howard County
                case 56: return 0.032M; // Kent County
                case 58: return 0.032M; // Montgomery County
                case 68: return 0.032M; // Prince Georges County
                case 80: return 0.032M; // Queen Annes County
                case 60: return 0.032M; // St. Marys County
                case 35: return 0.024M; // Somerset County
                case 62: return 0.030M; // Talbot County
                case 82: return 0.032M; // Washington County
                case 20: return 0.0225M; // Wicomico County
                case 10: return 0.0225M; // Worcester County
                default: return 0.0M;
            }
        }
        #endregion


        #region Massachusetts

        /// <summary>
        /// Returns Massachusetts withholding per period. Unlike the other states here, it works on
        /// the single check first. It subtracts this check's FICA/Medicare, capped so the running
        /// total stays at 2000, then a per-period allowance amount. It annualizes, taxes, divides
        /// back, and subtracts per-period credits for marital code 3 and for additional allowances.
        /// Pay-period counts other than 52, 26, 24, 12, 4, 2 or 1 get no allowance amount and no
        /// credits.
        /// </summary>
        internal static decimal Massachusetts(decimal grossPay, int annualNumberPayPeriods,
                                            int maritalStatus, int numberStateAllowances, int numberAdditionalAllows, decimal YTDFicaAndMedicare, decimal thisCheckFicaAndMed)
        {
            decimal taxValue = 0;
            decimal annualWAAmount = 0;
            decimal annualHOHAmount = 0;
            decimal annualASAmount = 0;
            // taxableGross starts as the per-period gross, not an annual figure. Annualizing
            // happens only after the allowance subtraction.
            decimal taxableGross = grossPay;
            decimal maxFicaAndMedicare = 2000;
            // Caps the deductible FICA/Medicare. Example: YTD 1950 plus 100 this check exceeds
            // 2000, so only 50 is deducted. With YTD already at 2100 the result would be -100,
            // which is clamped to 0.
            if (YTDFicaAndMedicare + thisCheckFicaAndMed > maxFicaAndMedicare)
            {
                thisCheckFicaAndMed = maxFicaAndMedicare - YTDFicaAndMedicare;
                thisCheckFicaAndMed = (thisCheckFicaAndMed < 0) ? 0 : thisCheckFicaAndMed;
            }
            taxableGross -= thisCheckFicaAndMed;
            // Each case holds constants for one pay frequency. The allowance amounts and credits
            // scale roughly with the period length: weekly 19 per allowance plus 66, monthly 83
            // plus 284.
            switch (annualNumberPayPeriods)
            {
                case 52:
                    {
                        // With zero allowances there is neither the low-income cutoff nor any
                        // allowance subtraction, so the full net-of-FICA gross is taxed.
                        if (numberStateAllowances >= 1)
                        {
                            // The cutoff tests the raw grossPay, not the FICA-reduced amount.
                            // Weekly gross under 154 with any allowance makes taxableGross 0, so
                            // only the credits below could still apply, and they are clamped at 0.
                            if (grossPay < 154)
                            {
                                taxableGross = 0;
                            }
                            else
                            {
                                // Per-period allowance amount. Example: 2 allowances weekly gives
                                // 2 * 19 + 66 = 104.
                                annualWAAmount = numberStateAllowances * 19 + 66;
                            }
                        }
                        // Only marital code 3 gets this per-period credit, subtracted after the
                        // tax is divided back to a single period.
                        if (maritalStatus == 3)
                        {
                            annualHOHAmount = (decimal)2.31;
                        }

                        // This credit is set for every pay frequency. It is subtracted only when
                        // numberAdditionalAllows is positive, and only once, however many
                        // additional allowances there are.
                        annualASAmount = (decimal)2.12;

                    }
                    break;
                case 26:
                    {
                        if (numberStateAllowances >= 1)
                        {
                            if (grossPay < 308)
                            {
                                taxableGross = 0;
                            }
                            else
                            {
                                annualWAAmount = numberStateAllowances * 38 + 131;
                            }
                        }
                        if (maritalStatus == 3)
                        {
                            annualHOHAmount = (decimal)4.62;
                        }

                        annualASAmount = (decimal)4.23;

                    }
                    break;
                case 24:
                    {
                        if (numberStateAllowances >= 1)
                        {
                            if (grossPay < 333)
                            {
                                taxableGross = 0;
                            }
                            else
                            {
                                annualWAAmount = numberStateAllowances * 42 + 141;
                            }
                        }
                        if (maritalStatus == 3)
                        {
                            annualHOHAmount = 5;
                        }

                        annualASAmount = (decimal)4.58;

                    }
                    break;
                case 12:
                    {
                        if (numberStateAllowances >= 1)
                        {
                            if (grossPay < 667)
                            {
                                taxableGross = 0;
                            }
                            else
                            {
                                annualWAAmount = numberStateAllowances * 83 + 284;
                            }
                        }
                        if (maritalStatus == 3)
                        {
                            annualHOHAmount = 10;
                        }

                        annualASAmount = (decimal)9.17;
                        
                    }
                    break;
                case 4:
                    {
                        if (numberStateAllowances >= 1)
                        {
                            if (grossPay < 2000)
                            {
                                taxableGross = 0;
                            }
                            else
                            {
                                annualWAAmount = numberStateAllowances * 250 + 850;
                            }
                        }
                        if (maritalStatus == 3)
                        {
                            annualHOHAmount = 30;
                        }

                        annualASAmount = (decimal)27.50;

                    }
                    break;
                case 2:
                    {
                        if (numberStateAllowances >= 1)
                        {
                            if (grossPay < 4000)
                            {
                                taxableGross = 0;
                            }
                            else
                            {
                                annualWAAmount = numberStateAllowances * 500 + 1700;
                            }
                        }
                        if (maritalStatus == 3)
                        {
                            annualHOHAmount = 60;
                        }

                        annualASAmount = 55;

                    }
                    break;
                case 1:
                    {
                        if (numberStateAllowances >= 1)
                        {
                            if (grossPay < 8000)
                            {
                                taxableGross = 0;
                            }
                            else
                            {
                                annualWAAmount = numberStateAllowances * 1000 + 3400;
                            }
                        }
                        if (maritalStatus == 3)
                        {
                            annualHOHAmount = 120;
                        }

                        annualASAmount = 110;
                    }
                    break;
            } // switch

            // Example: weekly 1000 gross, 76.50 FICA this check, YTD 0, 1 allowance gives 1000 -
            // 76.50 - 85 = 838.50.
            taxableGross -= annualWAAmount;
            // Annualizes after the deductions: 838.50 * 52 = 43602. A negative per-period amount
            // stays negative and is caught just below.
            taxableGross *= annualNumberPayPeriods;

            if (taxableGross < 0)
            {
                taxValue = 0;
            }
            else
            {
                // Income up to 1107750 is taxed at 5%. Above it, 9% applies to the excess, and the
                // fixed 55387.50 equals 1107750 * 0.05. Example: 43602 * 0.05 = 2180.10.
                if (taxableGross <= 1107750)
                {
                    taxValue = taxableGross * 0.05M;
                }
                else
                {
                    taxValue = 55387.50M + (taxableGross - 1107750) * 0.09M;
                }
            }

            // Back to one period: 2180.10 / 52 = 41.925.
            if (taxValue > 0)
            {
                taxValue = taxValue / annualNumberPayPeriods;
            }
            else
            {
                taxValue = 0;
            }

            // These credits come off the per-period tax. Example: code 3 weekly gives 41.925 -
            // 2.31 = 39.615, and an additional allowance would take another 2.12 off.
            taxValue -= annualHOHAmount;

            if (numberAdditionalAllows > 0)
            {
                taxValue -= annualASAmount;
            }

            // Credits larger than the computed tax, or a zeroed low-income check, would leave a
            // negative value; it is clamped to 0. The result is not rounded.
            if (taxValue < 0)
            {
                taxValue = 0;
            }

            return taxValue;
        }

        #endregion
    }
}
