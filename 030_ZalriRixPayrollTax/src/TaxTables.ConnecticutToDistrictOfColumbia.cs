/*
 * Computes a per-pay-period tax amount from one period's gross pay. Each method multiplies
 * grossPay by annualNumberPayPeriods to get an annual amount, runs that amount through fixed
 * bracket tables and divides the annual tax back by the period count. The three methods here hold
 * no fields and share no state, so each result depends only on its arguments and they can be
 * called in any order. Connecticut picks one of five table sets by tableNumber and adds an
 * exemption phase-out, a credit rate, an add-back and a recapture to a progressive bracket tax.
 * Delaware and DistrictOfColumbia use a single schedule with a status deduction and allowance
 * amounts, and no method rounds its result.
 */
namespace ZalriRix.PayrollTax
{
    internal partial class TaxTables
    {
        /// <summary>
        /// Returns the amount for one pay period in four steps. From the full annual amount it
        /// picks an exemption and a credit rate. It subtracts the exemption, then works out the
        /// bracket tax, the add-back and the recapture on the reduced amount. It sums those three,
        /// scales the sum by (1 - creditRate) and divides by annualNumberPayPeriods. tableNumber 0
        /// is treated as 5. A value outside 0 to 5 matches no case in any of the four switches, so
        /// every component stays 0 and the method returns 0.
        /// </summary>
        internal static decimal Connecticut(decimal grossPay, int annualNumberPayPeriods, int tableNumber)
        {
            // All components start at zero, and a table with no case in a given switch leaves that
            // component at zero.
            decimal result = default(decimal);
            decimal addBack = default(decimal);
            decimal exemption = default(decimal);
            // The credit rate is a fraction between 0 and 0.075 in every table. It is applied at
            // the end as a multiplier, not subtracted.
            decimal creditRate = default(decimal);
            // The recapture is a flat annual amount, chosen from stepped bands of the reduced
            // amount, that is added before the credit.
            decimal recapture = default(decimal);
            // A caller passing the default int gets table 5: its own exemption, credit and
            // add-back tables, plus the brackets and recapture it shares with tables 1 and 4.
            if (tableNumber == 0)
            {
                tableNumber = 5;
            }
            // Annualized gross, e.g. 1000 per period × 52 periods = 52000. The exemption and the
            // credit rate are chosen from this unreduced figure.
            decimal annualTaxableAmount = grossPay * annualNumberPayPeriods;
            // First pass: set exemption and creditRate per table. Each exemption loop takes the
            // first band whose upper limit the amount fits under and breaks there.
            switch (tableNumber)
            {
                case 1:
                    // Table 1 phase-out: 12000 at or below 24000, then 1000 less for each further
                    // 1000 band, reaching 0 for 35000.01 to 36000. Example: 26500 first fits at i
                    // = 3 (limit 27000), so exemption = 9000. Above 36000 no iteration matches and
                    // the exemption stays 0.
                    for (int i = 0; i <= 12; i++)
                    {
                        if (annualTaxableAmount <= 24000m + i * 1000m)
                        {
                            exemption = 12000m - i * 1000m;
                            break;
                        }
                    }
                    // Credit ladder on the gross annual amount, with inclusive upper limits. It is
                    // 0 up to 12000 and 7.5% up to 15000, then steps down to 1% across the wide
                    // 27000.01 to 48000 band, then falls in 0.1% steps to 0 above 52500. Example:
                    // 52000 hits the 52000 branch, giving 0.002.
                    if (annualTaxableAmount <= 12000m)
                    {
                        creditRate = default(decimal);
                    }
                    else if (annualTaxableAmount <= 15000m)
                    {
                        creditRate = 0.075m;
                    }
                    else if (annualTaxableAmount <= 15500m)
                    {
                        creditRate = 0.07m;
                    }
                    else if (annualTaxableAmount <= 16000m)
                    {
                        creditRate = 0.065m;
                    }
                    else if (annualTaxableAmount <= 16500m)
                    {
                        creditRate = 0.06m;
                    }
                    else if (annualTaxableAmount <= 17000m)
                    {
                        creditRate = 0.055m;
                    }
                    else if (annualTaxableAmount <= 17500m)
                    {
                        creditRate = 0.05m;
                    }
                    else if (annualTaxableAmount <= 18000m)
                    {
                        creditRate = 0.045m;
                    }
                    else if (annualTaxableAmount <= 18500m)
                    {
                        creditRate = 0.04m;
                    }
                    else if (annualTaxableAmount <= 20000m)
                    {
                        creditRate = 0.035m;
                    }
                    else if (annualTaxableAmount <= 20500m)
                    {
                        creditRate = 0.03m;
                    }
                    else if (annualTaxableAmount <= 21000m)
                    {
                        creditRate = 0.025m;
                    }
                    else if (annualTaxableAmount <= 21500m)
                    {
                        creditRate = 0.02m;
                    }
                    else if (annualTaxableAmount <= 25000m)
                    {
                        creditRate = 0.015m;
                    }
                    else if (annualTaxableAmount <= 25500m)
                    {
                        creditRate = 0.014m;
                    }
                    else if (annualTaxableAmount <= 26000m)
                    {
                        creditRate = 0.013m;
                    }
                    else if (annualTaxableAmount <= 26500m)
                    {
                        creditRate = 0.012m;
                    }
                    else if (annualTaxableAmount <= 27000m)
                    {
                        creditRate = 0.011m;
                    }
                    else if (annualTaxableAmount <= 48000m)
                    {
                        creditRate = 0.01m;
                    }
                    else if (annualTaxableAmount <= 48500m)
                    {
                        creditRate = 0.009m;
                    }
                    else if (annualTaxableAmount <= 49000m)
                    {
                        creditRate = 0.008m;
                    }
                    else if (annualTaxableAmount <= 49500m)
                    {
                        creditRate = 0.007m;
                    }
                    else if (annualTaxableAmount <= 50000m)
                    {
                        creditRate = 0.006m;
                    }
                    else if (annualTaxableAmount <= 50500m)
                    {
                        creditRate = 0.005m;
                    }
                    else if (annualTaxableAmount <= 51000m)
                    {
                        creditRate = 0.004m;
                    }
                    else if (annualTaxableAmount <= 51500m)
                    {
                        creditRate = 0.003m;
                    }
                    else if (annualTaxableAmount <= 52000m)
                    {
                        creditRate = 0.002m;
                    }
                    else if (annualTaxableAmount <= 52500m)
                    {
                        creditRate = 0.001m;
                    }
                    else
                    {
                        creditRate = default(decimal);
                    }
                    break;
                case 2:
                    // Table 2 phase-out: 19000 at or below 38000, 1000 less per 1000 band, and 0
                    // from 56000.01 upward.
                    for (int j = 0; j <= 19; j++)
                    {
                        if (annualTaxableAmount <= 38000m + j * 1000m)
                        {
                            exemption = 19000m - j * 1000m;
                            break;
                        }
                    }
                    // Table 2 credit ladder: 0 up to 19000, 7.5% up to 24000, 1% across 46000.01
                    // to 74000, and 0 above 78500.
                    if (annualTaxableAmount <= 19000m)
                    {
                        creditRate = default(decimal);
                    }
                    else if (annualTaxableAmount <= 24000m)
                    {
                        creditRate = 0.075m;
                    }
                    else if (annualTaxableAmount <= 24500m)
                    {
                        creditRate = 0.07m;
                    }
                    else if (annualTaxableAmount <= 25000m)
                    {
                        creditRate = 0.065m;
                    }
                    else if (annualTaxableAmount <= 25500m)
                    {
                        creditRate = 0.06m;
                    }
                    else if (annualTaxableAmount <= 26000m)
                    {
                        creditRate = 0.055m;
                    }
                    else if (annualTaxableAmount <= 26500m)
                    {
                        creditRate = 0.05m;
                    }
                    else if (annualTaxableAmount <= 27000m)
                    {
                        creditRate = 0.045m;
                    }
                    else if (annualTaxableAmount <= 27500m)
                    {
                        creditRate = 0.04m;
                    }
                    else if (annualTaxableAmount <= 34000m)
                    {
                        creditRate = 0.035m;
                    }
                    else if (annualTaxableAmount <= 34500m)
                    {
                        creditRate = 0.03m;
                    }
                    else if (annualTaxableAmount <= 35000m)
                    {
                        creditRate = 0.025m;
                    }
                    else if (annualTaxableAmount <= 35500m)
                    {
                        creditRate = 0.02m;
                    }
                    else if (annualTaxableAmount <= 44000m)
                    {
                        creditRate = 0.015m;
                    }
                    else if (annualTaxableAmount <= 44500m)
                    {
                        creditRate = 0.014m;
                    }
                    else if (annualTaxableAmount <= 45000m)
                    {
                        creditRate = 0.013m;
                    }
                    else if (annualTaxableAmount <= 45500m)
                    {
                        creditRate = 0.012m;
                    }
                    else if (annualTaxableAmount <= 46000m)
                    {
                        creditRate = 0.011m;
                    }
                    else if (annualTaxableAmount <= 74000m)
                    {
                        creditRate = 0.01m;
                    }
                    else if (annualTaxableAmount <= 74500m)
                    {
                        creditRate = 0.009m;
                    }
                    else if (annualTaxableAmount <= 75000m)
                    {
                        creditRate = 0.008m;
                    }
                    else if (annualTaxableAmount <= 75500m)
                    {
                        creditRate = 0.007m;
                    }
                    else if (annualTaxableAmount <= 76000m)
                    {
                        creditRate = 0.006m;
                    }
                    else if (annualTaxableAmount <= 76500m)
                    {
                        creditRate = 0.005m;
                    }
                    else if (annualTaxableAmount <= 77000m)
                    {
                        creditRate = 0.004m;
                    }
                    else if (annualTaxableAmount <= 77500m)
                    {
                        creditRate = 0.003m;
                    }
                    else if (annualTaxableAmount <= 78000m)
                    {
                        creditRate = 0.002m;
                    }
                    else if (annualTaxableAmount <= 78500m)
                    {
                        creditRate = 0.001m;
                    }
                    else
                    {
                        creditRate = default(decimal);
                    }
                    break;
                case 3:
                    // Table 3 phase-out: 24000 at or below 48000, 1000 less per 1000 band, and 0
                    // from 71000.01 upward.
                    for (int k = 0; k <= 24; k++)
                    {
                        if (annualTaxableAmount <= 48000m + k * 1000m)
                        {
                            exemption = 24000m - k * 1000m;
                            break;
                        }
                    }
                    // Table 3 credit ladder: 0 up to 24000, 7.5% up to 30000, 1% across 52000.01
                    // to 96000, and 0 above 100500.
                    if (annualTaxableAmount <= 24000m)
                    {
                        creditRate = default(decimal);
                    }
                    else if (annualTaxableAmount <= 30000m)
                    {
                        creditRate = 0.075m;
                    }
                    else if (annualTaxableAmount <= 30500m)
                    {
                        creditRate = 0.07m;
                    }
                    else if (annualTaxableAmount <= 31000m)
                    {
                        creditRate = 0.065m;
                    }
                    else if (annualTaxableAmount <= 31500m)
                    {
                        creditRate = 0.06m;
                    }
                    else if (annualTaxableAmount <= 32000m)
                    {
                        creditRate = 0.055m;
                    }
                    else if (annualTaxableAmount <= 32500m)
                    {
                        creditRate = 0.05m;
                    }
                    else if (annualTaxableAmount <= 33000m)
                    {
                        creditRate = 0.045m;
                    }
                    else if (annualTaxableAmount <= 33500m)
                    {
                        creditRate = 0.04m;
                    }
                    else if (annualTaxableAmount <= 40000m)
                    {
                        creditRate = 0.035m;
                    }
                    else if (annualTaxableAmount <= 40500m)
                    {
                        creditRate = 0.03m;
                    }
                    else if (annualTaxableAmount <= 41000m)
                    {
                        creditRate = 0.025m;
                    }
                    else if (annualTaxableAmount <= 41500m)
                    {
                        creditRate = 0.02m;
                    }
                    else if (annualTaxableAmount <= 50000m)
                    {
                        creditRate = 0.015m;
                    }
                    else if (annualTaxableAmount <= 50500m)
                    {
                        creditRate = 0.014m;
                    }
                    else if (annualTaxableAmount <= 51000m)
                    {
                        creditRate = 0.013m;
                    }
                    else if (annualTaxableAmount <= 51500m)
                    {
                        creditRate = 0.012m;
                    }
                    else if (annualTaxableAmount <= 52000m)
                    {
                        creditRate = 0.011m;
                    }
                    else if (annualTaxableAmount <= 96000m)
                    {
                        creditRate = 0.01m;
                    }
                    else if (annualTaxableAmount <= 96500m)
                    {
                        creditRate = 0.009m;
                    }
                    else if (annualTaxableAmount <= 97000m)
                    {
                        creditRate = 0.008m;
                    }
                    else if (annualTaxableAmount <= 97500m)
                    {
                        creditRate = 0.007m;
                    }
                    else if (annualTaxableAmount <= 98000m)
                    {
                        creditRate = 0.006m;
                    }
                    else if (annualTaxableAmount <= 98500m)
                    {
                        creditRate = 0.005m;
                    }
                    else if (annualTaxableAmount <= 99000m)
                    {
                        creditRate = 0.004m;
                    }
                    else if (annualTaxableAmount <= 99500m)
                    {
                        creditRate = 0.003m;
                    }
                    else if (annualTaxableAmount <= 100000m)
                    {
                        creditRate = 0.002m;
                    }
                    else if (annualTaxableAmount <= 100500m)
                    {
                        creditRate = 0.001m;
                    }
                    else
                    {
                        creditRate = default(decimal);
                    }
                    break;
                // Table 4 has neither an exemption nor a credit. It still uses table 1's brackets,
                // add-back and recapture below, so the whole annual amount is taxed on table 1's
                // schedule with no credit reduction.
                case 4:
                    exemption = default(decimal);
                    creditRate = default(decimal);
                    break;
                case 5:
                    // Table 5 phase-out: 15000 at or below 30000, 1000 less per 1000 band, and 0
                    // from 44000.01 upward. Example: 800 × 24 = 19200 gives an exemption of 15000.
                    for (int l = 0; l <= 15; l++)
                    {
                        if (annualTaxableAmount <= 30000m + l * 1000m)
                        {
                            exemption = 15000m - l * 1000m;
                            break;
                        }
                    }
                    if (exemption < decimal.Zero)
                    {
                        exemption = default(decimal);
                    }
                    // Table 5 credit ladder, with 500-wide steps ending on limits in 300: 0 up to
                    // 15000, 7.5% up to 18800, 1% across 33300.01 to 60000, and 0 above 64500.
                    // Example: 19200 falls in the 19300 branch, giving 0.07.
                    if (annualTaxableAmount <= 15000m)
                    {
                        creditRate = default(decimal);
                    }
                    else if (annualTaxableAmount <= 18800m)
                    {
                        creditRate = 0.075m;
                    }
                    else if (annualTaxableAmount <= 19300m)
                    {
                        creditRate = 0.07m;
                    }
                    else if (annualTaxableAmount <= 19800m)
                    {
                        creditRate = 0.065m;
                    }
                    else if (annualTaxableAmount <= 20300m)
                    {
                        creditRate = 0.06m;
                    }
                    else if (annualTaxableAmount <= 20800m)
                    {
                        creditRate = 0.055m;
                    }
                    else if (annualTaxableAmount <= 21300m)
                    {
                        creditRate = 0.05m;
                    }
                    else if (annualTaxableAmount <= 21800m)
                    {
                        creditRate = 0.045m;
                    }
                    else if (annualTaxableAmount <= 22300m)
                    {
                        creditRate = 0.04m;
                    }
                    else if (annualTaxableAmount <= 25000m)
                    {
                        creditRate = 0.035m;
                    }
                    else if (annualTaxableAmount <= 25500m)
                    {
                        creditRate = 0.03m;
                    }
                    else if (annualTaxableAmount <= 26000m)
                    {
                        creditRate = 0.025m;
                    }
                    else if (annualTaxableAmount <= 26500m)
                    {
                        creditRate = 0.02m;
                    }
                    else if (annualTaxableAmount <= 31300m)
                    {
                        creditRate = 0.015m;
                    }
                    else if (annualTaxableAmount <= 31800m)
                    {
                        creditRate = 0.014m;
                    }
                    else if (annualTaxableAmount <= 32300m)
                    {
                        creditRate = 0.013m;
                    }
                    else if (annualTaxableAmount <= 32800m)
                    {
                        creditRate = 0.012m;
                    }
                    else if (annualTaxableAmount <= 33300m)
                    {
                        creditRate = 0.011m;
                    }
                    else if (annualTaxableAmount <= 60000m)
                    {
                        creditRate = 0.01m;
                    }
                    else if (annualTaxableAmount <= 60500m)
                    {
                        creditRate = 0.009m;
                    }
                    else if (annualTaxableAmount <= 61000m)
                    {
                        creditRate = 0.008m;
                    }
                    else if (annualTaxableAmount <= 61500m)
                    {
                        creditRate = 0.007m;
                    }
                    else if (annualTaxableAmount <= 62000m)
                    {
                        creditRate = 0.006m;
                    }
                    else if (annualTaxableAmount <= 62500m)
                    {
                        creditRate = 0.005m;
                    }
                    else if (annualTaxableAmount <= 63000m)
                    {
                        creditRate = 0.004m;
                    }
                    else if (annualTaxableAmount <= 63500m)
                    {
                        creditRate = 0.003m;
                    }
                    else if (annualTaxableAmount <= 64000m)
                    {
                        creditRate = 0.002m;
                    }
                    else if (annualTaxableAmount <= 64500m)
                    {
                        creditRate = 0.001m;
                    }
                    else
                    {
                        creditRate = default(decimal);
                    }
                    break;
            }

            // The exemption comes off only here, so the credit rate was chosen from the unreduced
            // amount, while the brackets, add-back and recapture all see the reduced one. Example,
            // table 5 at 19200: minus 15000 leaves 4200, taxed 4200 × 0.02 = 84, with no add-back
            // or recapture. Then 84 × 0.93 = 78.12, and 78.12 / 24 = 3.255 per period.
            annualTaxableAmount -= exemption;
            // An exemption larger than annual pay would leave a negative amount, e.g. 12000 -
            // 15000 = -3000. Clamping it to 0 keeps every bracket below from producing a negative
            // tax.
            if (annualTaxableAmount < decimal.Zero)
            {
                annualTaxableAmount = default(decimal);
            }
            // Second pass: a progressive bracket tax on the reduced amount. Each constant is the
            // tax owed at that bracket's lower limit, so the schedule has no jumps.
            switch (tableNumber)
            {
                case 1:
                case 4:
                case 5:
                    // Schedule shared by tables 1, 4 and 5. Bases: 10000 × 0.02 = 200, 200 + 40000
                    // × 0.045 = 2000 and 2000 + 50000 × 0.055 = 4750, then 10750, 14000 and 31250.
                    // Example: 52000 gives (52000 - 50000) × 0.055 + 2000 = 2110.
                    if (annualTaxableAmount <= 10000m)
                    {
                        result = annualTaxableAmount * 0.02m;
                    }
                    else if (annualTaxableAmount <= 50000m)
                    {
                        result = (annualTaxableAmount - 10000m) * 0.045m + 200m;
                    }
                    else if (annualTaxableAmount <= 100000m)
                    {
                        result = (annualTaxableAmount - 50000m) * 0.055m + 2000m;
                    }
                    else if (annualTaxableAmount <= 200000m)
                    {
                        result = (annualTaxableAmount - 100000m) * 0.06m + 4750m;
                    }
                    else if (annualTaxableAmount <= 250000m)
                    {
                        result = (annualTaxableAmount - 200000m) * 0.065m + 10750m;
                    }
                    else if (annualTaxableAmount <= 500000m)
                    {
                        result = (annualTaxableAmount - 250000m) * 0.069m + 14000m;
                    }
                    else
                    {
                        result = (annualTaxableAmount - 500000m) * 0.0699m + 31250m;
                    }
                    break;
                case 2:
                    // Table 2 uses the same rates with every limit 1.6 times table 1's, from 16000
                    // to 800000. Its bases scale the same way: 320, 3200, 7600, 17200, 22400 and
                    // 50000.
                    if (annualTaxableAmount <= 16000m)
                    {
                        result = annualTaxableAmount * 0.02m;
                    }
                    else if (annualTaxableAmount <= 80000m)
                    {
                        result = (annualTaxableAmount - 16000m) * 0.045m + 320m;
                    }
                    else if (annualTaxableAmount <= 160000m)
                    {
                        result = (annualTaxableAmount - 80000m) * 0.055m + 3200m;
                    }
                    else if (annualTaxableAmount <= 320000m)
                    {
                        result = (annualTaxableAmount - 160000m) * 0.06m + 7600m;
                    }
                    else if (annualTaxableAmount <= 400000m)
                    {
                        result = (annualTaxableAmount - 320000m) * 0.065m + 17200m;
                    }
                    else if (annualTaxableAmount <= 800000m)
                    {
                        result = (annualTaxableAmount - 400000m) * 0.069m + 22400m;
                    }
                    else
                    {
                        result = (annualTaxableAmount - 800000m) * 0.0699m + 50000m;
                    }
                    break;
                case 3:
                    // Table 3 uses the same rates with every limit twice table 1's, from 20000 to
                    // 1000000. Its bases 400, 4000, 9500, 21500, 28000 and 62500 are twice table
                    // 1's.
                    if (annualTaxableAmount <= 20000m)
                    {
                        result = annualTaxableAmount * 0.02m;
                    }
                    else if (annualTaxableAmount <= 100000m)
                    {
                        result = (annualTaxableAmount - 20000m) * 0.045m + 400m;
                    }
                    else if (annualTaxableAmount <= 200000m)
                    {
                        result = (annualTaxableAmount - 100000m) * 0.055m + 4000m;
                    }
                    else if (annualTaxableAmount <= 400000m)
                    {
                        result = (annualTaxableAmount - 200000m) * 0.06m + 9500m;
                    }
                    else if (annualTaxableAmount <= 500000m)
                    {
                        result = (annualTaxableAmount - 400000m) * 0.065m + 21500m;
                    }
                    else if (annualTaxableAmount <= 1000000m)
                    {
                        result = (annualTaxableAmount - 500000m) * 0.069m + 28000m;
                    }
                    else
                    {
                        result = (annualTaxableAmount - 1000000m) * 0.0699m + 62500m;
                    }
                    break;
            }

            // Third pass: a flat add-back that rises in equal steps with the reduced amount up to
            // a cap. Tables 1 and 4 share a ladder, while table 5 has its own even though it
            // shares their brackets.
            switch (tableNumber)
            {
                case 1:
                case 4:
                    // Tables 1 and 4: 0 up to 50250, then 25 more per 2500 band, capped at 250
                    // above 72750. Example: 52000 falls in the 52750 band and adds 25, and 56000
                    // would add 75.
                    if (annualTaxableAmount <= 50250m)
                    {
                        addBack = default(decimal);
                    }
                    else if (annualTaxableAmount <= 52750m)
                    {
                        addBack = 25m;
                    }
                    else if (annualTaxableAmount <= 55250m)
                    {
                        addBack = 50m;
                    }
                    else if (annualTaxableAmount <= 57750m)
                    {
                        addBack = 75m;
                    }
                    else if (annualTaxableAmount <= 60250m)
                    {
                        addBack = 100m;
                    }
                    else if (annualTaxableAmount <= 62750m)
                    {
                        addBack = 125m;
                    }
                    else if (annualTaxableAmount <= 65250m)
                    {
                        addBack = 150m;
                    }
                    else if (annualTaxableAmount <= 67750m)
                    {
                        addBack = 175m;
                    }
                    else if (annualTaxableAmount <= 70250m)
                    {
                        addBack = 200m;
                    }
                    else if (annualTaxableAmount <= 72750m)
                    {
                        addBack = 225m;
                    }
                    else
                    {
                        addBack = 250m;
                    }
                    break;
                case 2:
                    // Table 2: 0 up to 78500, then 40 more per 4000 band, capped at 400 above
                    // 114500.
                    if (annualTaxableAmount <= 78500m)
                    {
                        addBack = default(decimal);
                    }
                    else if (annualTaxableAmount <= 82500m)
                    {
                        addBack = 40m;
                    }
                    else if (annualTaxableAmount <= 86500m)
                    {
                        addBack = 80m;
                    }
                    else if (annualTaxableAmount <= 90500m)
                    {
                        addBack = 120m;
                    }
                    else if (annualTaxableAmount <= 94500m)
                    {
                        addBack = 160m;
                    }
                    else if (annualTaxableAmount <= 98500m)
                    {
                        addBack = 200m;
                    }
                    else if (annualTaxableAmount <= 102500m)
                    {
                        addBack = 240m;
                    }
                    else if (annualTaxableAmount <= 106500m)
                    {
                        addBack = 280m;
                    }
                    else if (annualTaxableAmount <= 110500m)
                    {
                        addBack = 320m;
                    }
                    else if (annualTaxableAmount <= 114500m)
                    {
                        addBack = 360m;
                    }
                    else
                    {
                        addBack = 400m;
                    }
                    break;
                case 3:
                    // Table 3: 0 up to 100500, then 50 more per 5000 band, capped at 500 above
                    // 145500.
                    if (annualTaxableAmount <= 100500m)
                    {
                        addBack = default(decimal);
                    }
                    else if (annualTaxableAmount <= 105500m)
                    {
                        addBack = 50m;
                    }
                    else if (annualTaxableAmount <= 110500m)
                    {
                        addBack = 100m;
                    }
                    else if (annualTaxableAmount <= 115500m)
                    {
                        addBack = 150m;
                    }
                    else if (annualTaxableAmount <= 120500m)
                    {
                        addBack = 200m;
                    }
                    else if (annualTaxableAmount <= 125500m)
                    {
                        addBack = 250m;
                    }
                    else if (annualTaxableAmount <= 130500m)
                    {
                        addBack = 300m;
                    }
                    else if (annualTaxableAmount <= 135500m)
                    {
                        addBack = 350m;
                    }
                    else if (annualTaxableAmount <= 140500m)
                    {
                        addBack = 400m;
                    }
                    else if (annualTaxableAmount <= 145500m)
                    {
                        addBack = 450m;
                    }
                    else
                    {
                        addBack = 500m;
                    }
                    break;
                case 5:
                    // Table 5: 0 up to 56500, then 25 more per 5000 band (twice the width of table
                    // 1's bands), capped at 250 above 101500.
                    if (annualTaxableAmount <= 56500m)
                    {
                        addBack = default(decimal);
                    }
                    else if (annualTaxableAmount <= 61500m)
                    {
                        addBack = 25m;
                    }
                    else if (annualTaxableAmount <= 66500m)
                    {
                        addBack = 50m;
                    }
                    else if (annualTaxableAmount <= 71500m)
                    {
                        addBack = 75m;
                    }
                    else if (annualTaxableAmount <= 76500m)
                    {
                        addBack = 100m;
                    }
                    else if (annualTaxableAmount <= 81500m)
                    {
                        addBack = 125m;
                    }
                    else if (annualTaxableAmount <= 86500m)
                    {
                        addBack = 150m;
                    }
                    else if (annualTaxableAmount <= 91500m)
                    {
                        addBack = 175m;
                    }
                    else if (annualTaxableAmount <= 96500m)
                    {
                        addBack = 200m;
                    }
                    else if (annualTaxableAmount <= 101500m)
                    {
                        addBack = 225m;
                    }
                    else
                    {
                        addBack = 250m;
                    }
                    break;
            }

            // Fourth pass: the recapture is built from three rising ramps with flat plateaus
            // between them, all keyed on the reduced amount. Each ramp loop breaks at the first
            // band limit the amount fits under.
            switch (tableNumber)
            {
                case 1:
                case 4:
                case 5:
                    // Tables 1, 4 and 5, first ramp: 0 up to 105000, then 25 per 5000 band, so m =
                    // 9 covers 145000.01 to 150000 for 225. Example: 112000 first fits at m = 2
                    // (limit 115000), giving 50.
                    if (annualTaxableAmount <= 150000m)
                    {
                        for (int m = 0; m <= 9; m++)
                        {
                            if (annualTaxableAmount <= 105000m + m * 5000m)
                            {
                                recapture = m * 25m;
                                break;
                            }
                        }
                    }
                    else if (annualTaxableAmount <= 200000m)
                    {
                        // Plateau of 250 from 150000.01 to 200000, one 25 step above the first
                        // ramp's last value.
                        recapture = 250m;
                    }
                    else if (annualTaxableAmount <= 345000m)
                    {
                        // n starts at 1, so the first band, 200000.01 to 205000, already adds 90
                        // to the plateau (340). n = 29 reaches 345000 with 29 × 90 + 250 = 2860.
                        // Example: 212000 gives n = 3, so 520.
                        for (int n = 1; n <= 29; n++)
                        {
                            if (annualTaxableAmount <= 200000m + n * 5000m)
                            {
                                recapture = n * 90m + 250m;
                                break;
                            }
                        }
                    }
                    else if (annualTaxableAmount <= 500000m)
                    {
                        // Plateau of 2950 from 345000.01 to 500000, one 90 step above the second
                        // ramp's last value.
                        recapture = 2950m;
                    }
                    else if (annualTaxableAmount <= 540000m)
                    {
                        // Third ramp: 50 per 5000 band on top of 2950, running from 3000 up to
                        // 3350 at 540000.
                        for (int step = 1; step <= 8; step++)
                        {
                            if (annualTaxableAmount <= 500000m + step * 5000m)
                            {
                                recapture = step * 50m + 2950m;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Above 540000 the recapture stays at 3400.
                        recapture = 3400m;
                    }
                    break;
                case 2:
                    // Table 2 uses 8000-wide bands: 0 up to 168000, then 40 per band to 360 at
                    // 240000, then a 400 plateau up to 320000.
                    if (annualTaxableAmount <= 240000m)
                    {
                        for (int step = 0; step <= 9; step++)
                        {
                            if (annualTaxableAmount <= 168000m + step * 8000m)
                            {
                                recapture = step * 40m;
                                break;
                            }
                        }
                    }
                    else if (annualTaxableAmount <= 320000m)
                    {
                        recapture = 400m;
                    }
                    else if (annualTaxableAmount <= 552000m)
                    {
                        // Second ramp: 140 per 8000 band on top of 400, from 540 up to 4460 at
                        // 552000, then a 4600 plateau up to 800000.
                        for (int step = 1; step <= 29; step++)
                        {
                            if (annualTaxableAmount <= 320000m + step * 8000m)
                            {
                                recapture = step * 140m + 400m;
                                break;
                            }
                        }
                    }
                    else if (annualTaxableAmount <= 800000m)
                    {
                        recapture = 4600m;
                    }
                    else if (annualTaxableAmount <= 864000m)
                    {
                        // Third ramp: 80 per band on top of 4600, reaching 5240 at 864000. Above
                        // that the recapture is 5320.
                        for (int step = 1; step <= 8; step++)
                        {
                            if (annualTaxableAmount <= 800000m + step * 8000m)
                            {
                                recapture = step * 80m + 4600m;
                                break;
                            }
                        }
                    }
                    else
                    {
                        recapture = 5320m;
                    }
                    break;
                case 3:
                    // Table 3 uses 10000-wide bands: 0 up to 210000, then 50 per band to 450 at
                    // 300000, then a 500 plateau up to 400000.
                    if (annualTaxableAmount <= 300000m)
                    {
                        for (int step = 0; step <= 9; step++)
                        {
                            if (annualTaxableAmount <= 210000m + step * 10000m)
                            {
                                recapture = step * 50m;
                                break;
                            }
                        }
                    }
                    else if (annualTaxableAmount <= 400000m)
                    {
                        recapture = 500m;
                    }
                    else if (annualTaxableAmount <= 690000m)
                    {
                        // Second ramp: 180 per 10000 band on top of 500, from 680 up to 5720 at
                        // 690000, then a 5900 plateau up to 1000000.
                        for (int step = 1; step <= 29; step++)
                        {
                            if (annualTaxableAmount <= 400000m + step * 10000m)
                            {
                                recapture = step * 180m + 500m;
                                break;
                            }
                        }
                    }
                    else if (annualTaxableAmount <= 1000000m)
                    {
                        recapture = 5900m;
                    }
                    else if (annualTaxableAmount <= 1080000m)
                    {
                        // Third ramp: 100 per band on top of 5900, reaching 6700 at 1080000. Above
                        // that the recapture is 6800.
                        for (int step = 1; step <= 8; step++)
                        {
                            if (annualTaxableAmount <= 1000000m + step * 10000m)
                            {
                                recapture = step * 100m + 5900m;
                                break;
                            }
                        }
                    }
                    else
                    {
                        recapture = 6800m;
                    }
                    break;
            }

            // The parts are summed before the credit, so the credit rate also reduces the add-back
            // and the recapture. Example, table 1 at 52000: 2110 + 25 + 0 = 2135.
            result = result + addBack + recapture;
            // 2135 × (1 - 0.002) = 2130.73. The rate never exceeds 0.075, so the factor stays
            // positive and cannot change the sign.
            result *= 1m - creditRate;
            // The total is zero only when the reduced amount is zero or no table matched. Zero or
            // negative annual pay always ends here, so a zero period count never reaches the
            // division. Example: 2130.73 / 52 ≈ 40.9756, returned unrounded.
            if (result > decimal.Zero)
            {
                result /= annualNumberPayPeriods;
            }
            else
            {
                result = default(decimal);
            }
            return result;
        }

        /// <summary>
        /// Returns the amount for one pay period. It subtracts a standard amount chosen by
        /// maritalStatus from annualized pay and applies a six-bracket schedule. It then takes 110
        /// per allowance off the annual tax and divides by the period count only when the result is
        /// positive.
        /// </summary>
        internal static decimal Delaware(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal result = default(decimal);
            decimal annualTaxableAmount = grossPay * annualNumberPayPeriods;
            // Statuses 1, 3 and 4 subtract 3250, and statuses 2 and 5 subtract 6500. Any other
            // value matches no case and leaves the annual amount unreduced.
            switch (maritalStatus)
            {
                case 1:
                case 3:
                case 4:
                    annualTaxableAmount -= 3250m;
                    break;
                case 2:
                case 5:
                    annualTaxableAmount -= 6500m;
                    break;
            }
            // No clamp is needed: an amount made negative by the deduction also falls in this
            // branch and yields 0. Each later constant is the tax at that bracket's lower limit:
            // 3000 × 0.022 = 66, 66 + 5000 × 0.039 = 261, then 741 and 1001.
            if (annualTaxableAmount <= 2000m)
            {
                result = default(decimal);
            }
            else if (annualTaxableAmount <= 5000m)
            {
                result = (annualTaxableAmount - 2000m) * 0.022m;
            }
            else if (annualTaxableAmount <= 10000m)
            {
                result = 66m + (annualTaxableAmount - 5000m) * 0.039m;
            }
            else if (annualTaxableAmount <= 20000m)
            {
                result = 261m + (annualTaxableAmount - 10000m) * 0.048m;
            }
            else if (annualTaxableAmount <= 25000m)
            {
                result = 741m + (annualTaxableAmount - 20000m) * 0.052m;
            }
            else if (annualTaxableAmount <= 60000m)
            {
                // Example: 1000 × 52 = 52000 with status 1 leaves 48750, taxed 1001 + 23750 ×
                // 0.0555 = 2319.125.
                result = 1001m + (annualTaxableAmount - 25000m) * 0.0555m;
            }
            else
            {
                // 2943.50 is 1001 + 35000 × 0.0555, the tax at 60000.
                result = 2943.50m + (annualTaxableAmount - 60000m) * 0.066m;
            }
            // The product is computed in int and then converted to decimal. It reduces the annual
            // tax, not the taxable amount. Example: 2 allowances take 220, leaving 2099.125.
            result -= numberStateAllowances * 110;
            // A tax at or below zero returns 0 without dividing, so a zero period count returns 0
            // instead of throwing. Otherwise, e.g. 2099.125 / 52 ≈ 40.3678, returned unrounded.
            if (result > decimal.Zero)
            {
                result /= annualNumberPayPeriods;
            }
            else
            {
                result = default(decimal);
            }
            return result;
        }

        /// <summary>
        /// Returns the amount for one pay period. It subtracts 4150 per allowance from annualized
        /// pay, clamps at zero, applies a six-bracket schedule and divides the annual tax by the
        /// period count.
        /// </summary>
        internal static decimal DistrictOfColumbia(decimal grossPay, int annualNumberPayPeriods, int maritalStatus, int numberStateAllowances)
        {
            decimal result = default(decimal);
            decimal annualTaxableAmount = grossPay * annualNumberPayPeriods;
            // The product is computed in int and converted to decimal, and it reduces the taxable
            // amount before the brackets. Example: 2500 × 24 = 60000 with 1 allowance leaves
            // 55850.
            annualTaxableAmount -= numberStateAllowances * 4150;
            // When allowances exceed pay, the clamp keeps the 4% bracket from producing a negative
            // tax.
            if (annualTaxableAmount < decimal.Zero)
            {
                annualTaxableAmount = default(decimal);
            }
            // Each constant is the tax at that bracket's lower limit: 400, 2200 (400 + 30000 ×
            // 0.06), 3500, 28150 and 85025. Example: 55850 gives 2200 + 15850 × 0.065 = 3230.25.
            if (annualTaxableAmount <= 10000m)
            {
                result = annualTaxableAmount * 0.04m;
            }
            else if (annualTaxableAmount <= 40000m)
            {
                result = 400m + (annualTaxableAmount - 10000m) * 0.06m;
            }
            else if (annualTaxableAmount <= 60000m)
            {
                result = 2200m + (annualTaxableAmount - 40000m) * 0.065m;
            }
            else if (annualTaxableAmount <= 350000m)
            {
                result = 3500m + (annualTaxableAmount - 60000m) * 0.085m;
            }
            else if (annualTaxableAmount <= 1000000m)
            {
                result = 28150m + (annualTaxableAmount - 350000m) * 0.0875m;
            }
            else
            {
                result = 85025m + (annualTaxableAmount - 1000000m) * 0.0895m;
            }
            // The division runs for every result, zero included, so annualNumberPayPeriods must be
            // nonzero, or DivideByZeroException is thrown. Example: 3230.25 / 24 = 134.59375,
            // returned unrounded.
            result /= annualNumberPayPeriods;
            return result;
        }
    }
}
