/*
 * Computes per-pay-period withholding for federal income tax and for several state income taxes,
 * one static method per tax and table set on the partial TaxTables class. Every method follows the
 * same path: multiply the per-period gross pay by the number of pay periods to get an annual
 * amount, subtract deductions, allowances or exemptions, apply a flat rate or a bracket table,
 * then divide the annual tax by the pay-period count, with results below zero turned into zero.
 * The methods share no state, so each result depends only on its arguments. Each _PreviousTable
 * method repeats its partner's logic with different constants, and the caller chooses which table
 * set to use.
 */
using System;

namespace ZalriRix.PayrollTax
{
    // ===================================================================
    // Internal class containing internal static methods called from among
    // the public static functions and methods several times.
    // THESE TAX TABLES ARE UPDATED DURING TAX YEAR CHANGES!
    // THESE TAX TABLES ARE UPDATED DURING TAX YEAR CHANGES!
    // THESE TAX TABLES ARE UPDATED DURING TAX YEAR CHANGES!
    // THESE TAX TABLES ARE UPDATED DURING TAX YEAR CHANGES!
    // ===================================================================
    internal partial class TaxTables
    {
        // This method looks up the amount of federal tax to withhold
        // Current tables, including the W4 2020 changes
        internal static decimal Federal(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberAllowances,
                                        int w4_Step1c_FilingStatus, bool w4_Step2c_HasTwoJobs, decimal w4_Step3_Dependents,
                                        decimal w4_Step4a_OtherIncome, decimal w4_Step4b_Deductions)
        {
            // Tax starts at zero, so a table selector that matches none of the branches below
            // leaves the annual tax at zero. Examples are an old marital code outside 1–5, or a
            // W-4 filing status above 3.
            decimal fedTax = 0;
            int w4_maritalStatus = 0;
            // Any positive Step 1c filing status selects the W-4 path. Zero or a negative value
            // selects the allowance path, which uses maritalStatus and numberAllowances instead.
            // On the allowance path the Step 2c, Step 3 and Step 4 arguments have no effect.
            bool usingW4 = w4_Step1c_FilingStatus > 0;
            // Annualizes the pay, for example 2000 × 26 biweekly periods = 52000.
            // annualNumberPayPeriods must not be zero, because the same value divides the annual
            // tax near the end, and decimal division by zero throws DivideByZeroException.
            decimal grossPayAnnualizedAdjusted = grossPay * annualNumberPayPeriods;

            if(usingW4)
            {
                // Step 4a other income is added before any deduction, so it raises the base that
                // the bracket tables see.
                grossPayAnnualizedAdjusted += w4_Step4a_OtherIncome;
                // The deduction starts from the Step 4b amount. When the two-jobs box is checked,
                // only that amount is subtracted and no standard deduction is added.
                decimal adjustedStandardDeduction = w4_Step4b_Deductions;
                if(!w4_Step2c_HasTwoJobs) // if not using the "has multiple jobs" rate table, apply the standard deduction
                {
                    // if married filing jointly, standard ded = $12,900, else $8,600
                    if(w4_Step1c_FilingStatus == 2)
                    {
                        adjustedStandardDeduction += 12900.00M;
                    }
                    else
                    {
                        adjustedStandardDeduction += 8600.00M;
                    }
                }

                // The result can go negative when deductions exceed income. Each table's first
                // test is "<= threshold", so a negative amount yields zero annual tax.
                grossPayAnnualizedAdjusted -= adjustedStandardDeduction;
            }
            else // old method
            {
                // Each allowance removes 4300 from the annual amount. For example, 52000 with 2
                // allowances becomes 43400.
                grossPayAnnualizedAdjusted -= (numberAllowances * 4300M);
                // Clearing the flag keeps the allowance path on the standard tables below, even if
                // a caller passes true for the two-jobs box.
                w4_Step2c_HasTwoJobs = false;
            }

            if(usingW4)
            {
                // On the W-4 path the filing status code itself picks the table: 1 single, 2
                // married and 3 head of household, matching the branch labels below.
                w4_maritalStatus = w4_Step1c_FilingStatus;
            }
            else
            {
                // Maps old marital codes onto the two table selectors: 1, 3 and 4 use the single
                // tables, and 2 and 5 use the married tables. No code maps to 3, so the
                // head-of-household tables are reached only from the W-4 path. Codes outside 1–5
                // leave the selector at 0 and give zero tax.
                switch(maritalStatus)
                {
                    case 1: // single
                    case 3: // exempt
                    case 4: // tax freeze
                    {
                        w4_maritalStatus = 1;
                        break;
                    }
                    case 2: // married
                    case 5: // exempt-pension/annuity
                    {
                        w4_maritalStatus = 2;
                        break;
                    }
                }
            }

            // These are the two-jobs tables. Each bracket computes base + (amount − lower bound) ×
            // rate, where base is the tax built up through the lower brackets. For example,
            // married 1240 = (28500 − 16100) × 10%.
            if(usingW4 && w4_Step2c_HasTwoJobs)
            {
                if(w4_maritalStatus == 2) // married
                {
                    if(grossPayAnnualizedAdjusted <= 16100M)
                    {
                        // Up to 16100 annually, including any negative amount, the married
                        // two-jobs table withholds nothing.
                        fedTax = 0M;
                    }
                    else if(grossPayAnnualizedAdjusted <= 28500M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 16100M) * 10M / 100M;
                    }
                    else if(grossPayAnnualizedAdjusted <= 66500M)
                    {
                        // For example, 40000 annually gives 1240 + (40000 − 28500) × 12% = 1240 +
                        // 1380 = 2620.
                        fedTax = 1240M + ((grossPayAnnualizedAdjusted - 28500M) * 12M / 100M);
                    }
                    else if(grossPayAnnualizedAdjusted <= 121800M)
                    {
                        fedTax = 5800M + ((grossPayAnnualizedAdjusted - 66500M) * 22M / 100M);
                    }
                    else if(grossPayAnnualizedAdjusted <= 217875M)
                    {
                        fedTax = 17966.00M + ((grossPayAnnualizedAdjusted - 121800M) * 24M / 100M);
                    }
                    else if(grossPayAnnualizedAdjusted <= 272325M)
                    {
                        fedTax = 41024.00M + ((grossPayAnnualizedAdjusted - 217875M) * 32M / 100M);
                    }
                    else if(grossPayAnnualizedAdjusted <= 400450M)
                    {
                        fedTax = 58448.00M + ((grossPayAnnualizedAdjusted - 272325M) * 35M / 100M);
                    }
                    else
                    {
                        // The top bracket has no upper limit, so every amount above 400450 is
                        // taxed at 37% on the excess.
                        fedTax = 103291.75M + ((grossPayAnnualizedAdjusted - 400450M) * 37M / 100M);
                    }
                }
                else if (w4_maritalStatus == 1) // single
                {
                    // The single two-jobs table starts taxing above 8050. Base 620 equals (14250 −
                    // 8050) × 10%.
                    if (grossPayAnnualizedAdjusted <= 8050M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 14250M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 8050M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 33250M)
                    {
                        // For example, biweekly 1000 × 26 = 26000 with no deduction lands here:
                        // 620 + (26000 − 14250) × 12% = 620 + 1410 = 2030, which later becomes
                        // 2030 / 26 ≈ 78.08 per period.
                        fedTax = 620M + ((grossPayAnnualizedAdjusted - 14250M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 60900.00M)
                    {
                        fedTax = 2900.00M + ((grossPayAnnualizedAdjusted - 33250.00M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 108938M)
                    {
                        fedTax = 8983.00M + ((grossPayAnnualizedAdjusted - 60900.00M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 136163M)
                    {
                        fedTax = 20512.00M + ((grossPayAnnualizedAdjusted - 108938M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 328350.00M)
                    {
                        fedTax = 29224.00M + ((grossPayAnnualizedAdjusted - 136163M) * 35M / 100M);
                    }
                    else
                    {
                        fedTax = 96489.63M + ((grossPayAnnualizedAdjusted - 328350.00M) * 37M / 100M);
                    }
                }
                else if (w4_maritalStatus == 3) // head of household
                {
                    // The head-of-household two-jobs table can only be reached with W-4 filing
                    // status 3. Base 885 equals (20925 − 12075) × 10%.
                    if (grossPayAnnualizedAdjusted <= 12075M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 20925M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 12075M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 45800M)
                    {
                        fedTax = 885.00M + ((grossPayAnnualizedAdjusted - 20925M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 64925M)
                    {
                        fedTax = 3870.00M + ((grossPayAnnualizedAdjusted - 45800M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 112950.00M)
                    {
                        fedTax = 8077.50M + ((grossPayAnnualizedAdjusted - 64925M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 140175.00M)
                    {
                        fedTax = 19603.50M + ((grossPayAnnualizedAdjusted - 112950.00M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 332375M)
                    {
                        fedTax = 28315.50M + ((grossPayAnnualizedAdjusted - 140175.00M) * 35M / 100M);
                    }
                    else
                    {
                        fedTax = 95585.50M + ((grossPayAnnualizedAdjusted - 332375.00M) * 37M / 100M);
                    }
                }
            }
            else // The original code with no changes.
            {
                            
                // These tables serve both the W-4 path without two jobs and the allowance path. A
                // W-4 single filer at 52000 annually has 52000 − 8600 = 43400, which takes the ≤
                // 57900 bracket: 1240 + (43400 − 19900) × 12% = 1240 + 2820 = 4060.
                if (w4_maritalStatus == 2) // married
                {
                    if (grossPayAnnualizedAdjusted <= 19300M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 44100M)
                    {
                        // Allowance path example: weekly 1000 × 52 = 52000, minus 2 allowances ×
                        // 4300 = 43400, which takes this bracket: (43400 − 19300) × 10% = 2410.
                        // Divided by 52, that is ≈ 46.35 per period.
                        fedTax = (grossPayAnnualizedAdjusted - 19300M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 120100M)
                    {
                        // Base 2480 equals (44100 − 19300) × 10%, so tax is continuous across the
                        // 44100 boundary.
                        fedTax = 2480M + ((grossPayAnnualizedAdjusted - 44100M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 230700M)
                    {
                        fedTax = 11600M + ((grossPayAnnualizedAdjusted - 120100M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 422850M)
                    {
                        fedTax = 35932.00M + ((grossPayAnnualizedAdjusted - 230700M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 531750M)
                    {
                        fedTax = 82048.00M + ((grossPayAnnualizedAdjusted - 422850M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 788000M)
                    {
                        fedTax = 116896.00M + ((grossPayAnnualizedAdjusted - 531750M) * 35M / 100M);
                    }
                    else
                    {
                        // The married top bracket starts at 788000 and has no upper limit.
                        fedTax = 206583.50M + ((grossPayAnnualizedAdjusted - 788000M) * 37M / 100M);
                    }
                }
                else if (w4_maritalStatus == 1) // single
                {
                    // Single standard table. After the W-4 single deduction of 8600, tax begins
                    // only once annualized pay exceeds 8600 + 7500 = 16100.
                    if (grossPayAnnualizedAdjusted <= 7500M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 19900M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 7500M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 57900M)
                    {
                        fedTax = 1240M + ((grossPayAnnualizedAdjusted - 19900M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 113200M)
                    {
                        fedTax = 5800M + ((grossPayAnnualizedAdjusted - 57900M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 209275M)
                    {
                        fedTax = 17966M + ((grossPayAnnualizedAdjusted - 113200M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 263725M)
                    {
                        fedTax = 41024M + ((grossPayAnnualizedAdjusted - 209275M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 648100M)
                    {
                        fedTax = 58448.00M + ((grossPayAnnualizedAdjusted - 263725M) * 35M / 100M);
                    }
                    else
                    {
                        // The single top bracket starts at 648100. Every amount above it is taxed
                        // at 37% on the excess over that limit.
                        fedTax = 192979.25M + ((grossPayAnnualizedAdjusted - 648100M) * 37M / 100M);
                    }
                }
                else if (w4_maritalStatus == 3) // head of household
                {
                    // This table is reached only when the W-4 filing status is 3 and the two-jobs
                    // box is not checked. Its deduction is the 8600 from the else branch above.
                    if (grossPayAnnualizedAdjusted <= 15550M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 33250M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 15550M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 83000M)
                    {
                        fedTax = 1770M + ((grossPayAnnualizedAdjusted - 33250M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 121250M)
                    {
                        fedTax = 7740M + ((grossPayAnnualizedAdjusted - 83000M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 217300M)
                    {
                        fedTax = 16155.00M + ((grossPayAnnualizedAdjusted - 121250M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 271750M)
                    {
                        fedTax = 39207M + ((grossPayAnnualizedAdjusted - 217300M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 656150M)
                    {
                        fedTax = 56631.00M + ((grossPayAnnualizedAdjusted - 271750M) * 35M / 100M);
                    }
                    else
                    {
                        fedTax = 191171M + ((grossPayAnnualizedAdjusted - 656150M) * 37M / 100M);
                    }
                }            
            }

            // Turns the annual tax into a per-period amount, for example 4060 / 26 ≈ 156.15. The
            // quotient is returned without rounding.
            fedTax /= annualNumberPayPeriods;

            if (usingW4)
            {
                // The Step 3 credit is annual and is spread evenly over the periods, for example
                // 2000 / 26 ≈ 76.92. It is taken off after the division, so it lowers the
                // withholding directly rather than the taxable amount.
                fedTax -= (w4_Step3_Dependents / annualNumberPayPeriods);
            }
            
            // Large Step 3 credits, or an amount that matched no table, can leave a negative
            // figure. This clamp turns it into zero withholding.
            if (fedTax < 0) fedTax = 0;

            return fedTax;
        }

        // This method looks up the amount of federal tax to withhold using the previous tables
        internal static decimal Federal_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberAllowances,
                                                  int w4_Step1c_FilingStatus, bool w4_Step2c_HasTwoJobs, decimal w4_Step3_Dependents,
                                                  decimal w4_Step4a_OtherIncome, decimal w4_Step4b_Deductions)
        {
            // Runs the same steps and branch structure as Federal. The W-4 deductions (12900 or
            // 8600) and the 4300 allowance value are the same; only the bracket limits and base
            // amounts in the tables differ.
            decimal fedTax = 0;
            int w4_maritalStatus = 0;
            // As in Federal, a positive Step 1c filing status chooses the W-4 path. Zero or a
            // negative value chooses the allowance path.
            bool usingW4 = w4_Step1c_FilingStatus > 0;
            // As in Federal, annualNumberPayPeriods must be nonzero because it also divides the
            // tax near the end.
            decimal grossPayAnnualizedAdjusted = grossPay * annualNumberPayPeriods;

            if (usingW4)
            {
                grossPayAnnualizedAdjusted += w4_Step4a_OtherIncome;
                decimal adjustedStandardDeduction = w4_Step4b_Deductions;
                if (!w4_Step2c_HasTwoJobs) // if not using the "has multiple jobs" rate table, apply the standard deduction
                {
                    // if married filing jointly, standard ded = $12,900, else single $8,600
                    if (w4_Step1c_FilingStatus == 2)
                    {
                        adjustedStandardDeduction += 12900.00M;
                    }
                    else
                    {
                        adjustedStandardDeduction += 8600.00M;
                    }
                }

                // A negative result is possible here and gives zero annual tax through each
                // table's first "<=" test.
                grossPayAnnualizedAdjusted -= adjustedStandardDeduction;
            }
            else // old method
            {
                grossPayAnnualizedAdjusted -= (numberAllowances * 4300M);
                // Keeps the allowance path out of the two-jobs tables regardless of what the
                // caller passed.
                w4_Step2c_HasTwoJobs = false;
            }

            if (usingW4)
            {
                w4_maritalStatus = w4_Step1c_FilingStatus;
            }
            else
            {
                // This is the same old-code mapping as in Federal: 1, 3 and 4 use the single
                // tables, 2 and 5 use the married tables, and other codes give zero tax.
                switch (maritalStatus)
                {
                    case 1: // single
                    case 3: // exempt
                    case 4: // tax freeze
                        {
                            w4_maritalStatus = 1;
                            break;
                        }
                    case 2: // married
                    case 5: // exempt-pension/annuity
                        {
                            w4_maritalStatus = 2;
                            break;
                        }
                }
            }

            // Two-jobs tables for this set. The base amounts again equal the tax through the lower
            // brackets; for example, married 1192.50 = (26925 − 15000) × 10%.
            if (usingW4 && w4_Step2c_HasTwoJobs)
            {
                if (w4_maritalStatus == 2) // married
                {
                    if (grossPayAnnualizedAdjusted <= 15000M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 26925M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 15000M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 63475M)
                    {
                        fedTax = 1192.50M + ((grossPayAnnualizedAdjusted - 26925M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 118350M)
                    {
                        fedTax = 5578.50M + ((grossPayAnnualizedAdjusted - 63475M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 212300M)
                    {
                        fedTax = 17651.00M + ((grossPayAnnualizedAdjusted - 118350M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 265525M)
                    {
                        fedTax = 40199.00M + ((grossPayAnnualizedAdjusted - 212300M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 390800M)
                    {
                        fedTax = 57231.00M + ((grossPayAnnualizedAdjusted - 265525M) * 35M / 100M);
                    }
                    else
                    {
                        // The married two-jobs top bracket starts at 390800 and has no upper
                        // limit.
                        fedTax = 101077.25M + ((grossPayAnnualizedAdjusted - 390800M) * 37M / 100M);
                    }
                }
                else if (w4_maritalStatus == 1) // single
                {
                    // For example, 26000 annually for a single filer with two jobs takes the ≤
                    // 31738 bracket: 596.25 + (26000 − 13463) × 12% = 596.25 + 1504.44 = 2100.69.
                    if (grossPayAnnualizedAdjusted <= 7500M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 13463M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 7500M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 31738M)
                    {
                        fedTax = 596.25M + ((grossPayAnnualizedAdjusted - 13463M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 59175M)
                    {
                        fedTax = 2789.25M + ((grossPayAnnualizedAdjusted - 31738M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 106150M)
                    {
                        fedTax = 8825.50M + ((grossPayAnnualizedAdjusted - 59175M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 132763M)
                    {
                        fedTax = 20099.50M + ((grossPayAnnualizedAdjusted - 106150M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 320675M)
                    {
                        fedTax = 28615.50M + ((grossPayAnnualizedAdjusted - 132763M) * 35M / 100M);
                    }
                    else
                    {
                        fedTax = 94384.88M + ((grossPayAnnualizedAdjusted - 320675M) * 37M / 100M);
                    }
                }
                else if (w4_maritalStatus == 3) // head of household
                {
                    // The head-of-household two-jobs table is reached only with W-4 filing status
                    // 3. Base 850 equals (19750 − 11250) × 10%.
                    if (grossPayAnnualizedAdjusted <= 11250M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 19750M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 11250M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 43675M)
                    {
                        fedTax = 850M + ((grossPayAnnualizedAdjusted - 19750M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 62925M)
                    {
                        fedTax = 3721M + ((grossPayAnnualizedAdjusted - 43675M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 109900M)
                    {
                        fedTax = 7956M + ((grossPayAnnualizedAdjusted - 62925M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 136500M)
                    {
                        fedTax = 19230M + ((grossPayAnnualizedAdjusted - 109900M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 324425M)
                    {
                        fedTax = 27742M + ((grossPayAnnualizedAdjusted - 136500M) * 35M / 100M);
                    }
                    else
                    {
                        fedTax = 93515.75M + ((grossPayAnnualizedAdjusted - 324425M) * 37M / 100M);
                    }
                }
            }
            else // The original code with no changes.
            {

                // Standard tables for this set. For the allowance-path example of 43400 married:
                // 2385 + (43400 − 40950) × 12% = 2385 + 294 = 2679, which divided by 52 is ≈ 51.52
                // per period.
                if (w4_maritalStatus == 2) // married
                {
                    if (grossPayAnnualizedAdjusted <= 17100M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 40950M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 17100M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 114050M)
                    {
                        fedTax = 2385M + ((grossPayAnnualizedAdjusted - 40950M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 223800M)
                    {
                        fedTax = 11157.00M + ((grossPayAnnualizedAdjusted - 114050M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 411700M)
                    {
                        fedTax = 35302.00M + ((grossPayAnnualizedAdjusted - 223800M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 518150M)
                    {
                        fedTax = 80398.00M + ((grossPayAnnualizedAdjusted - 411700M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 768700M)
                    {
                        fedTax = 114462.00M + ((grossPayAnnualizedAdjusted - 518150M) * 35M / 100M);
                    }
                    else
                    {
                        fedTax = 202154.50M + ((grossPayAnnualizedAdjusted - 768700M) * 37M / 100M);
                    }
                }
                else if (w4_maritalStatus == 1) // single
                {
                    // With the W-4 single deduction of 8600, tax in this table begins once
                    // annualized pay exceeds 8600 + 6400 = 15000.
                    if (grossPayAnnualizedAdjusted <= 6400M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 18325M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 6400M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 54875M)
                    {
                        fedTax = 1192.50M + ((grossPayAnnualizedAdjusted - 18325M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 109750M)
                    {
                        fedTax = 5578.50M + ((grossPayAnnualizedAdjusted - 54875M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 203700M)
                    {
                        fedTax = 17651M + ((grossPayAnnualizedAdjusted - 109750M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 256925M)
                    {
                        fedTax = 40199M + ((grossPayAnnualizedAdjusted - 203700M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 632750M)
                    {
                        fedTax = 57231M + ((grossPayAnnualizedAdjusted - 256925M) * 35M / 100M);
                    }
                    else
                    {
                        fedTax = 188769.75M + ((grossPayAnnualizedAdjusted - 632750M) * 37M / 100M);
                    }
                }
                else if (w4_maritalStatus == 3) // head of household
                {
                    // As in Federal, this head-of-household table is reached only through W-4
                    // filing status 3 without the two-jobs box.
                    if (grossPayAnnualizedAdjusted <= 13900M)
                    {
                        fedTax = 0M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 30900M)
                    {
                        fedTax = (grossPayAnnualizedAdjusted - 13900M) * 10M / 100M;
                    }
                    else if (grossPayAnnualizedAdjusted <= 78750M)
                    {
                        fedTax = 1700M + ((grossPayAnnualizedAdjusted - 30900M) * 12M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 117250M)
                    {
                        fedTax = 7442M + ((grossPayAnnualizedAdjusted - 78750M) * 22M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 211200M)
                    {
                        fedTax = 15912.00M + ((grossPayAnnualizedAdjusted - 117250M) * 24M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 264400M)
                    {
                        fedTax = 38460M + ((grossPayAnnualizedAdjusted - 211200M) * 32M / 100M);
                    }
                    else if (grossPayAnnualizedAdjusted <= 640250M)
                    {
                        fedTax = 55484M + ((grossPayAnnualizedAdjusted - 264400M) * 35M / 100M);
                    }
                    else
                    {
                        fedTax = 187031.50M + ((grossPayAnnualizedAdjusted - 640250M) * 37M / 100M);
                    }
                }
            }

            // Division, the per-period Step 3 credit and the zero clamp follow the same order as
            // in Federal.
            fedTax /= annualNumberPayPeriods;

            if (usingW4)
            {
                fedTax -= (w4_Step3_Dependents / annualNumberPayPeriods);
            }

            if (fedTax < 0) fedTax = 0;

            return fedTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Georgia(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, int numberAdditionalAllows)
        {
            // Georgia applies one flat 5.19% rate after a filing-status deduction and 4000 for
            // each additional allowance. numberStateAllowances plays no part in the result.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // adjust the annualized gross pay by the deduction amount based on tax status
            switch (maritalStatus)
            {
                // Codes 1, 3, 4 and 5 subtract 12000 and code 2 subtracts 24000. Any other code
                // matches no case and subtracts nothing.
                case 1: // Single
                case 3: // Head of Household
                    grossPayAnnualized -= 12000;
                    break;
                case 2: // Married
                    grossPayAnnualized -= 24000;
                    break;
                case 4: // Tax Freeze
                case 5: // Exempt
                    grossPayAnnualized -= 12000;
                    break;
            }

            // Georgia state has $4,000 exemption for each additional allowance
            grossPayAnnualized -= (numberAdditionalAllows * 4000);


            // calculate the state tax amount
            stateTax = grossPayAnnualized * 0.0519M;
            // Example: 1500 × 26 = 39000, minus 12000 single, minus 1 additional allowance × 4000,
            // leaves 23000. 23000 × 5.19% = 1193.70, and 1193.70 / 26 ≈ 45.91. A zero or negative
            // amount returns 0 without dividing.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Hawaii(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, int numberAdditionalAllows)
        {
            // Hawaii counts regular and additional allowances together at 1144 each and also
            // subtracts a 4350 standard deduction, both before the bracket table.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // adjust the annualized gross pay by the allowances based on tax status
            grossPayAnnualized -= ((numberStateAllowances + numberAdditionalAllows) * 1144);
            // adjust the annualized gross pay by the standard deduction
            grossPayAnnualized -= 4350;

            // Codes 1, 3, 4 and 5 share the single table. Code 2 uses the married table, whose
            // limits are exactly double the single ones (9600 and 19200, up to 125000 and 250000).
            // Any other code leaves the tax at zero.
            switch (maritalStatus)
            {
                case 1: // Single
                case 3: // Head of Household
                case 4: // Tax Freeze
                case 5: // Exempt
                    {
                        if (grossPayAnnualized <= 9600)
                        {
                            // A negative annual amount makes this product negative, and the final
                            // check turns that into zero. The next bracket's base of 134 is close
                            // to 9600 × 1.4% = 134.40.
                            stateTax = grossPayAnnualized * 0.014M;
                        }
                        else if (grossPayAnnualized <= 14400)
                        {
                            stateTax = 134M + ((grossPayAnnualized - 9600M) * 0.032M);
                        }
                        else if (grossPayAnnualized <= 19200)
                        {
                            stateTax = 288M + ((grossPayAnnualized - 14400M) * 0.055M);
                        }
                        else if (grossPayAnnualized <= 24000)
                        {
                            // Example: 1000 × 26 = 26000, minus 1 allowance × 1144 = 24856, minus
                            // 4350 = 20506. That is in this bracket: 552 + (20506 − 19200) × 6.4%
                            // = 552 + 83.58 = 635.58, and 635.58 / 26 ≈ 24.45.
                            stateTax = 552M + ((grossPayAnnualized - 19200M) * 0.064M);
                        }
                        else if (grossPayAnnualized <= 36000)
                        {
                            stateTax = 859M + ((grossPayAnnualized - 24000M) * 0.068M);
                        }
                        else if (grossPayAnnualized <= 48000)
                        {
                            stateTax = 1675M + ((grossPayAnnualized - 36000M) * 0.072M);
                        }
                        else if (grossPayAnnualized <= 125000)
                        {
                            stateTax = 2539M + ((grossPayAnnualized - 48000M) * 0.076M);
                        }
                        else
                        {
                            // The single top bracket starts at 125000 and taxes the excess at 7.9%
                            // with no upper limit.
                            stateTax = 8391M + ((grossPayAnnualized - 125000M) * 0.079M);
                        }
                        break;
                    }
                case 2: // Married
                    {
                        if (grossPayAnnualized <= 19200)
                        {
                            // As in the single table, a negative amount gives a negative product
                            // here, which is clamped to zero at the end.
                            stateTax = grossPayAnnualized * 0.014M;
                        }
                        else if (grossPayAnnualized <= 28800)
                        {
                            stateTax = 269M + ((grossPayAnnualized - 19200M) * 0.032M);
                        }
                        else if (grossPayAnnualized <= 38400)
                        {
                            stateTax = 576M + ((grossPayAnnualized - 28800M) * 0.055M);
                        }
                        else if (grossPayAnnualized <= 48000)
                        {
                            stateTax = 1104M + ((grossPayAnnualized - 38400M) * 0.064M);
                        }
                        else if (grossPayAnnualized <= 72000)
                        {
                            stateTax = 1718M + ((grossPayAnnualized - 48000M) * 0.068M);
                        }
                        else if (grossPayAnnualized <= 96000)
                        {
                            stateTax = 3350M + ((grossPayAnnualized - 72000M) * 0.072M);
                        }
                        else if (grossPayAnnualized <= 250000)
                        {
                            stateTax = 5078M + ((grossPayAnnualized - 96000M) * 0.076M);
                        }
                        else
                        {
                            // The married top bracket starts at 250000, with 16782 as the base for
                            // everything below it.
                            stateTax = 16782M + ((grossPayAnnualized - 250000M) * 0.079M);
                        }
                        break;
                    }
            }

            // Only a positive annual tax is divided into periods. Zero, negative results and
            // unmatched codes all return 0.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Hawaii_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, int numberAdditionalAllows)
        {
            // Matches Hawaii in every step and bracket; the only difference is a 1650 standard
            // deduction instead of 4350. The Hawaii example becomes 24856 − 1650 = 23206, so 552 +
            // (23206 − 19200) × 6.4% = 808.38, and 808.38 / 26 ≈ 31.09.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // adjust the annualized gross pay by the allowances based on tax status
            grossPayAnnualized -= ((numberStateAllowances + numberAdditionalAllows) * 1144);
            // adjust the annualized gross pay by the standard deduction
            grossPayAnnualized -= 1650;

            // Codes 1, 3, 4 and 5 use the single limits, 2 uses the doubled married limits, and
            // any other code leaves zero tax.
            switch (maritalStatus)
            {
                case 1: // Single
                case 3: // Head of Household
                case 4: // Tax Freeze
                case 5: // Exempt
                    {
                        if (grossPayAnnualized <= 9600)
                        {
                            // A negative amount gives a negative product here, and the final check
                            // turns it into zero.
                            stateTax = grossPayAnnualized * 0.014M;
                        }
                        else if (grossPayAnnualized <= 14400)
                        {
                            stateTax = 134M + ((grossPayAnnualized - 9600M) * 0.032M);
                        }
                        else if (grossPayAnnualized <= 19200)
                        {
                            stateTax = 288M + ((grossPayAnnualized - 14400M) * 0.055M);
                        }
                        else if (grossPayAnnualized <= 24000)
                        {
                            stateTax = 552M + ((grossPayAnnualized - 19200M) * 0.064M);
                        }
                        else if (grossPayAnnualized <= 36000)
                        {
                            stateTax = 859M + ((grossPayAnnualized - 24000M) * 0.068M);
                        }
                        else if (grossPayAnnualized <= 48000)
                        {
                            stateTax = 1675M + ((grossPayAnnualized - 36000M) * 0.072M);
                        }
                        else if (grossPayAnnualized <= 125000)
                        {
                            stateTax = 2539M + ((grossPayAnnualized - 48000M) * 0.076M);
                        }
                        else
                        {
                            stateTax = 8391M + ((grossPayAnnualized - 125000M) * 0.079M);
                        }
                        break;
                    }
                case 2: // Married
                    {
                        if (grossPayAnnualized <= 19200)
                        {
                            // The married first bracket taxes up to 19200 at 1.4%. A negative
                            // amount here is also clamped at the end.
                            stateTax = grossPayAnnualized * 0.014M;
                        }
                        else if (grossPayAnnualized <= 28800)
                        {
                            stateTax = 269M + ((grossPayAnnualized - 19200M) * 0.032M);
                        }
                        else if (grossPayAnnualized <= 38400)
                        {
                            stateTax = 576M + ((grossPayAnnualized - 28800M) * 0.055M);
                        }
                        else if (grossPayAnnualized <= 48000)
                        {
                            stateTax = 1104M + ((grossPayAnnualized - 38400M) * 0.064M);
                        }
                        else if (grossPayAnnualized <= 72000)
                        {
                            stateTax = 1718M + ((grossPayAnnualized - 48000M) * 0.068M);
                        }
                        else if (grossPayAnnualized <= 96000)
                        {
                            stateTax = 3350M + ((grossPayAnnualized - 72000M) * 0.072M);
                        }
                        else if (grossPayAnnualized <= 250000)
                        {
                            stateTax = 5078M + ((grossPayAnnualized - 96000M) * 0.076M);
                        }
                        else
                        {
                            stateTax = 16782M + ((grossPayAnnualized - 250000M) * 0.079M);
                        }
                        break;
                    }
            }

            // As in Hawaii, only a positive annual tax is divided; everything else returns 0.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Idaho(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            // Idaho subtracts 3868 per allowance, then taxes only the part above a filing-status
            // threshold, at a flat 5.3%.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // Idaho state has $3,868 exemption for each allowance claimed
            grossPayAnnualized -= (numberStateAllowances * 3868);

            // Codes 1, 3 and 4 use a 15000 threshold, and codes 2 and 5 use 30000. Any other code
            // leaves the tax at zero.
            switch (maritalStatus)
            {
                case 1: // Single
                case 3: // Head of Household
                case 4: // Tax Freeze
                    {
                        // Amounts below the threshold, including negatives, give zero. At exactly
                        // 15000 the else branch also gives zero, so this method never produces a
                        // negative tax and needs no clamp.
                        if (grossPayAnnualized < 15000)
                        {
                            stateTax = 0;
                        }
                        else
                        {
                            // Example: 2000 × 24 = 48000, minus 2 allowances × 3868 = 40264.
                            // (40264 − 15000) × 5.3% = 1338.99.
                            stateTax = (grossPayAnnualized - 15000M) * 0.053M;
                        }
                        break;
                    }
                case 2: // Married
                case 5: // Exempt
                    {
                        if (grossPayAnnualized < 30000)
                        {
                            stateTax = 0;
                        }
                        else
                        {
                            // The married threshold works the same way: 50000 annually gives
                            // (50000 − 30000) × 5.3% = 1060.
                            stateTax = (grossPayAnnualized - 30000M) * 0.053M;
                        }
                        break;
                    }
            }

            // The per-period amount, for example 1338.99 / 24 ≈ 55.79, goes through
            // PayrollTaxes.RoundNumber with a second argument of 0. The other methods in this
            // class return their unrounded quotient instead.
            stateTax = PayrollTaxes.RoundNumber((stateTax / annualNumberPayPeriods), 0);

            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Illinois(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances, int numberAdditionalAllows)
        {
            // Illinois takes no marital status. It subtracts 2925 per regular allowance and 1000
            // per additional allowance, then applies a flat 4.95%.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // Illinois state has $2,925 exemption for each regular allowance claimed
            grossPayAnnualized -= (numberStateAllowances * 2925);
            // Illinois state has $1,000 exemption for each additional allowance claimed
            grossPayAnnualized -= (numberAdditionalAllows * 1000);

            // calculate the state tax amount
            stateTax = grossPayAnnualized * 0.0495M;

            // Example: 1000 × 52 = 52000, minus 1 regular allowance = 49075. 49075 × 4.95% =
            // 2429.21, and 2429.21 / 52 ≈ 46.72. When the allowances exceed annual pay the product
            // is negative and becomes 0.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Illinois_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances, int numberAdditionalAllows)
        {
            // Same as Illinois except each regular allowance is worth 2850. The same example gives
            // 49150 × 4.95% = 2432.93, and 2432.93 / 52 ≈ 46.79.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // Illinois state has $2,850 exemption for each regular allowance claimed
            grossPayAnnualized -= (numberStateAllowances * 2850);
            // Illinois state has $1,000 exemption for each additional allowance claimed
            grossPayAnnualized -= (numberAdditionalAllows * 1000);

            // calculate the state tax amount
            stateTax = grossPayAnnualized * 0.0495M;

            // Only a positive annual tax is divided into periods; otherwise 0 is returned.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Indiana(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances, int numberAdditionalAllows)
        {
            // Indiana takes no marital status. It subtracts 1000 per regular allowance and 1500
            // per additional allowance, then applies a flat 2.95%.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // Indiana state has $1,000 exemption for each regular allowance claimed
            grossPayAnnualized -= (numberStateAllowances * 1000);
            // Indiana state has $1,500 exemption for each additional allowance claimed
            grossPayAnnualized -= (numberAdditionalAllows * 1500);

            // calculate the state tax amount
            stateTax = grossPayAnnualized * 0.0295M;

            // Example: 800 × 26 = 20800, minus 1000 and 1500 = 18300. 18300 × 2.95% = 539.85, and
            // 539.85 / 26 ≈ 20.76. Zero or negative tax returns 0.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Indiana_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int numberStateAllowances, int numberAdditionalAllows)
        {
            // Same as Indiana except the flat rate is 3%. The same example gives 18300 × 3% = 549,
            // and 549 / 26 ≈ 21.12.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // Indiana state has $1,000 exemption for each regular allowance claimed
            grossPayAnnualized -= (numberStateAllowances * 1000);
            // Indiana state has $1,500 exemption for each additional allowance claimed
            grossPayAnnualized -= (numberAdditionalAllows * 1500);

            // calculate the state tax amount
            stateTax = grossPayAnnualized * 0.03M;

            // As in Indiana, only a positive annual tax is divided; otherwise 0 is returned.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Iowa(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, decimal annualAllowance)
        {
            // Iowa works in one of two modes, picked by annualAllowance. Either way it subtracts a
            // filing-status deduction, applies a flat 3.8% to any positive amount, and then takes
            // an annual allowance credit off the tax itself.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // figure our the tax deduction amount using our annual allowance amount if greater than zero
            // otherwise just use the value as is
            if (annualAllowance > 0)
            {
                // When the caller supplies a positive annualAllowance, codes 1, 2 and 5 subtract
                // 13000, code 3 subtracts 19500, and every other code (4, 0 or anything else)
                // subtracts 26000. In this mode numberStateAllowances is ignored and the supplied
                // amount is used as the credit unchanged.
                if (maritalStatus == 1 || maritalStatus == 2 || maritalStatus == 5) // single, married, exempt-pension/annuity
                {
                    grossPayAnnualized -= 13000;
                }
                else if (maritalStatus == 3) // head of household
                {
                    grossPayAnnualized -= 19500;
                }
                else // tax freeze or exempt
                {
                    grossPayAnnualized -= 26000;
                }
            }
            else
            {
                // With no positive annualAllowance, codes 1, 3 and 4 subtract 13000 and every
                // other code, including 2 and 5, subtracts 26000.
                switch (maritalStatus)
                {
                    // single, head of household, tax freeze
                    case 1:
                    case 3:
                    case 4:
                        {
                            grossPayAnnualized -= 13000;
                            break;
                        }
                    default: // married, exempt
                        {
                            grossPayAnnualized -= 26000;
                            break;
                        }
                }

                // The credit becomes 40 per allowance and is later taken off the annual tax, not
                // off income. Two allowances give 80.
                annualAllowance = (numberStateAllowances * 40);
            }

            // calculate the state tax amount
            if (grossPayAnnualized <= 0)
            {
                // A zero or negative amount gives no tax before the credit. Subtracting the credit
                // can then make the tax negative, which the final check turns into zero.
                stateTax = 0;
            }
            else
            {
                stateTax = grossPayAnnualized * 0.038M;
            }

            // adjust the state tax once more with our allowance amount
            stateTax -= annualAllowance;

            // Example: 1500 × 26 = 39000, married, no annualAllowance and 2 allowances. 39000 −
            // 26000 = 13000, and 13000 × 3.8% = 494. 494 − 80 = 414, and 414 / 26 ≈ 15.92.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        // This method looks up the amount of state tax to withhold
        internal static decimal Iowa_PreviousTable(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances, decimal annualAllowance)
        {
            // Same two modes and flat 3.8% rate as Iowa, with smaller deductions (12000, 18050 and
            // 24050) and the same 40 per allowance credit. The Iowa example becomes 39000 − 24050
            // = 14950, then 14950 × 3.8% = 568.10, minus 80 = 488.10, and 488.10 / 26 ≈ 18.77.
            decimal stateTax = 0;
            decimal grossPayAnnualized = grossPay * annualNumberPayPeriods;

            // figure our the tax deduction amount using our annual allowance amount if greater than zero
            // otherwise just use the value as is
            if (annualAllowance > 0)
            {
                // In the supplied-allowance mode, codes 1, 2 and 5 subtract 12000, code 3
                // subtracts 18050, and all other codes subtract 24050.
                if (maritalStatus == 1 || maritalStatus == 2 || maritalStatus == 5) // single, married, exempt-pension/annuity
                {
                    grossPayAnnualized -= 12000;
                }
                else if (maritalStatus == 3) // head of household
                {
                    grossPayAnnualized -= 18050;
                }
                else // tax freeze or exempt
                {
                    grossPayAnnualized -= 24050;
                }
            }
            else
            {
                // Codes 1, 3 and 4 subtract 12000; every other code, including 2 and 5, falls to
                // the default and subtracts 24050.
                switch (maritalStatus)
                {
                    // single, head of household, tax freeze
                    case 1:
                    case 3:
                    case 4:
                        {
                            grossPayAnnualized -= 12000;
                            break;
                        }
                    default: // married, exempt
                        {
                            grossPayAnnualized -= 24050;
                            break;
                        }
                }

                // As in Iowa, the credit is 40 per allowance and comes off the annual tax after
                // the 3.8% rate.
                annualAllowance = (numberStateAllowances * 40);
            }

            // calculate the state tax amount
            if (grossPayAnnualized <= 0)
            {
                stateTax = 0;
            }
            else
            {
                stateTax = grossPayAnnualized * 0.038M;
            }

            // adjust the state tax once more with our allowance amount
            stateTax -= annualAllowance;

            // Only a positive tax after the credit is divided into periods; anything else returns
            // 0.
            if (stateTax > 0)
            {
                stateTax /= annualNumberPayPeriods;
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }
    }
}
