/*
 * Computes per-pay-period income tax withholding for New Mexico, New York, New York City, North
 * Carolina, North Dakota and Ohio. Each jurisdiction has a `_PreviousTable` counterpart with the
 * same signature but different figures. Each method multiplies grossPay by annualNumberPayPeriods
 * to get an annual amount, subtracts any status deduction and allowances the jurisdiction uses,
 * and finds a band by a status code. The annual tax is a base plus a rate on the amount above the
 * band's lower bound, and it is divided back by the number of pay periods. The methods are static,
 * share no state and need no call order; their only outside call is `PayrollTaxes.RoundNumber`,
 * used by the New York City, North Carolina and North Dakota methods.
 */
using System;

namespace ZalriRix.PayrollTax
{
    internal partial class TaxTables
    {
        /// <summary>
        /// Uses no allowances and no standard deduction, only the annualized pay and a band table
        /// chosen by marital code. Codes 1 and 4 share one table, 2 and 5 another, and 3 has its
        /// own. Any other code leaves the tax at zero. Each base equals the tax built up at that
        /// band's lower bound, e.g. 434.50 = 82.50 + (24550 − 13550) × 0.032, so the tax rises
        /// without jumps between bands.
        /// </summary>
        internal static decimal NewMexico(
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus)
        {
            decimal stateTax = 0.0m;

            // Worked example: grossPay 1000 over 26 periods gives 26000 a year.
            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            if ((maritalStatus == 1) ||
                (maritalStatus == 4))
            {
                // Bounds use <=, so an amount exactly on a bound stays in the lower band; 8050 a
                // year owes nothing.
                if (annualGrossPay <= 8050)
                {
                    stateTax = 0.0m;
                }
                else if (annualGrossPay <= 13550)
                {
                    stateTax = ((annualGrossPay - 8050) * 0.015m);
                }
                else if (annualGrossPay <= 24550)
                {
                    stateTax = 82.50m + ((annualGrossPay - 13550) * 0.032m);
                }
                else if (annualGrossPay <= 41550)
                {
                    // 26000 lands here: 434.50 + (26000 − 24550) × 0.043 = 434.50 + 62.35 = 496.85
                    // a year.
                    stateTax = 434.50m + ((annualGrossPay - 24550) * 0.043m);
                }
                else if (annualGrossPay <= 74550)
                {
                    stateTax = 1165.50m + ((annualGrossPay - 41550) * 0.047m);
                }
                else if (annualGrossPay <= 218050)
                {
                    stateTax = 2716.50m + ((annualGrossPay - 74550) * 0.049m);
                }
                else
                {
                    stateTax = 9748.0m + ((annualGrossPay - 218050) * 0.059m);
                }
            }

            else if ((maritalStatus == 2) ||
                (maritalStatus == 5))
            {
                // Codes 2, 5 and 3 use the same band widths (8000, 17000, 25000, 50000, 215000)
                // and so share the bases 120, 664, 1739, 4089 and 14624. They differ only in where
                // the first taxable band starts.
                if (annualGrossPay <= 16100)
                {
                    stateTax = 0.0m;
                }
                else if (annualGrossPay <= 24100)
                {
                    // Example: 20000 a year gives (20000 − 16100) × 0.015 = 58.50.
                    stateTax = ((annualGrossPay - 16100) * 0.015m);
                }
                else if (annualGrossPay <= 41100)
                {
                    stateTax = 120.0m + ((annualGrossPay - 24100) * 0.032m);
                }
                else if (annualGrossPay <= 66100)
                {
                    stateTax = 664.0m + ((annualGrossPay - 41100) * 0.043m);
                }
                else if (annualGrossPay <= 116100)
                {
                    stateTax = 1739.0m + ((annualGrossPay - 66100) * 0.047m);
                }
                else if (annualGrossPay <= 331100)
                {
                    stateTax = 4089.0m + ((annualGrossPay - 116100) * 0.049m);
                }
                else
                {
                    stateTax = 14624.0m + ((annualGrossPay - 331100) * 0.059m);
                }
            }

            else if (maritalStatus == 3)
            {
                if (annualGrossPay <= 12075)
                {
                    stateTax = 0.0m;
                }
                else if (annualGrossPay <= 20075)
                {
                    // Example: 20000 a year gives (20000 − 12075) × 0.015 = 118.875.
                    stateTax = ((annualGrossPay - 12075) * 0.015m);
                }
                else if (annualGrossPay <= 37075)
                {
                    stateTax = 120.0m + ((annualGrossPay - 20075) * 0.032m);
                }
                else if (annualGrossPay <= 62075)
                {
                    stateTax = 664.0m + ((annualGrossPay - 37075) * 0.043m);
                }
                else if (annualGrossPay <= 112075)
                {
                    stateTax = 1739.0m + ((annualGrossPay - 62075) * 0.047m);
                }
                else if (annualGrossPay <= 327075)
                {
                    stateTax = 4089.0m + ((annualGrossPay - 112075) * 0.049m);
                }
                else
                {
                    stateTax = 14624.0m + ((annualGrossPay - 327075) * 0.059m);
                }
            }

            // Annual tax under 12 is dropped to zero rather than spread over the periods; 8800 a
            // year as single owes 750 × 0.015 = 11.25, so nothing is withheld. Otherwise the
            // annual figure is split evenly, e.g. 496.85 / 26 ≈ 19.11, and returned without
            // rounding.
            if (stateTax >= 12.0m)
            {
                stateTax = (stateTax / annualNumberPayPeriods);
            }
            else
            {
                stateTax = 0.0m;
            }
            return stateTax;
        }

        /// <summary>
        /// Same codes, rates, bases and minimum-12 rule as NewMexico. Only the band bounds are
        /// lower: the single table starts at 7500 instead of 8050, codes 2 and 5 at 15000 instead
        /// of 16100, and code 3 at 11250 instead of 12075. The band widths are unchanged, so the
        /// same bases still match the accumulated tax.
        /// </summary>
        internal static decimal NewMexico_PreviousTable(
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus)
        {
            decimal stateTax = 0.0m;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            if ((maritalStatus == 1) ||
                (maritalStatus == 4))
            {
                if (annualGrossPay <= 7500)
                {
                    stateTax = 0.0m;
                }
                else if (annualGrossPay <= 13000)
                {
                    stateTax = ((annualGrossPay - 7500) * 0.015m);
                }
                else if (annualGrossPay <= 24000)
                {
                    stateTax = 82.50m + ((annualGrossPay - 13000) * 0.032m);
                }
                else if (annualGrossPay <= 41000)
                {
                    stateTax = 434.50m + ((annualGrossPay - 24000) * 0.043m);
                }
                else if (annualGrossPay <= 74000)
                {
                    stateTax = 1165.50m + ((annualGrossPay - 41000) * 0.047m);
                }
                else if (annualGrossPay <= 217500)
                {
                    stateTax = 2716.50m + ((annualGrossPay - 74000) * 0.049m);
                }
                else
                {
                    stateTax = 9748.0m + ((annualGrossPay - 217500) * 0.059m);
                }
            }

            else if ((maritalStatus == 2) ||
                (maritalStatus == 5))
            {
                if (annualGrossPay <= 15000)
                {
                    stateTax = 0.0m;
                }
                else if (annualGrossPay <= 23000)
                {
                    stateTax = ((annualGrossPay - 15000) * 0.015m);
                }
                else if (annualGrossPay <= 40000)
                {
                    stateTax = 120.0m + ((annualGrossPay - 23000) * 0.032m);
                }
                else if (annualGrossPay <= 65000)
                {
                    stateTax = 664.0m + ((annualGrossPay - 40000) * 0.043m);
                }
                else if (annualGrossPay <= 115000)
                {
                    stateTax = 1739.0m + ((annualGrossPay - 65000) * 0.047m);
                }
                else if (annualGrossPay <= 330000)
                {
                    stateTax = 4089.0m + ((annualGrossPay - 115000) * 0.049m);
                }
                else
                {
                    stateTax = 14624.0m + ((annualGrossPay - 330000) * 0.059m);
                }
            }

            else if (maritalStatus == 3)
            {
                if (annualGrossPay <= 11250)
                {
                    stateTax = 0.0m;
                }
                else if (annualGrossPay <= 19250)
                {
                    stateTax = ((annualGrossPay - 11250) * 0.015m);
                }
                else if (annualGrossPay <= 36250)
                {
                    stateTax = 120.0m + ((annualGrossPay - 19250) * 0.032m);
                }
                else if (annualGrossPay <= 61250)
                {
                    stateTax = 664.0m + ((annualGrossPay - 36250) * 0.043m);
                }
                else if (annualGrossPay <= 111250)
                {
                    stateTax = 1739.0m + ((annualGrossPay - 61250) * 0.047m);
                }
                else if (annualGrossPay <= 326250)
                {
                    stateTax = 4089.0m + ((annualGrossPay - 111250) * 0.049m);
                }
                else
                {
                    stateTax = 14624.0m + ((annualGrossPay - 326250) * 0.059m);
                }
            }

            // Same rule as in NewMexico: annual tax below 12 yields zero, otherwise it is split
            // evenly over the periods without rounding.
            if (stateTax >= 12.0m)
            {
                stateTax = (stateTax / annualNumberPayPeriods);
            }
            else
            {
                stateTax = 0.0m;
            }
            return stateTax;
        }


        /// <summary>
        /// Subtracts a status deduction and 1000 per allowance before the bands apply. The
        /// deduction is 7950 for married (code 2) and 7400 for the other four codes. Bounds use
        /// strict &lt;, so an amount exactly on a bound is taxed in the higher band. A code outside
        /// 1–5 gets neither a deduction nor a band and returns zero.
        /// </summary>
        internal static decimal NewYork(
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus,
            int numberStateAllowances)
        {
            decimal stateTax = 0.0m;

            // Worked example: grossPay 2000 over 26 periods gives 52000.
            decimal annualGrossPay = grossPay * annualNumberPayPeriods;
            // 52000 less the single deduction of 7400 is 44600, and one allowance below brings it
            // to 43600.
            switch (maritalStatus){
                case 1: //single
                    annualGrossPay -= 7400;
                    break;
                case 2: //married
                    annualGrossPay -= 7950;
                    break;
                case 3: //married Filing separately
                    annualGrossPay -= 7400;
                    break;
                case 4: //Qualifying Widow(er)
                    annualGrossPay -= 7400;
                    break;
                case 5: //Head of Household 
                    annualGrossPay -= 7400;
                    break;
            }

            // Num of allowances * 1000
            annualGrossPay -= (numberStateAllowances * 1000);

            // Each band adds a whole-dollar base to a rate on the excess over its lower bound.
            // Example: 43600 falls in the 13900–80650 band, giving (43600 − 13900) × 0.054 + 586 =
            // 1603.80 + 586 = 2189.80 a year.
            if ((maritalStatus == 1) ||
                (maritalStatus == 3) ||
                (maritalStatus == 4) ||
                (maritalStatus == 5)){ //Single, Mar/Sep, Qual. Widow(er), Head of Household 
                // Deductions larger than the pay make the amount negative; this band then gives a
                // negative tax, which the final check turns into zero.
                if (annualGrossPay < 8500){
                    stateTax = annualGrossPay * 0.039m; //0.039
                }
                else if (annualGrossPay < 11700){
                    stateTax = (annualGrossPay - 8500) * 0.044m + 332;//0.044
                }
                else if (annualGrossPay < 13900){
                    stateTax = (annualGrossPay - 11700) * 0.0515m + 472; //0.0515
                }
                else if (annualGrossPay < 80650){
                    stateTax = (annualGrossPay - 13900) * 0.054m + 586; //0.054
                }
                else if (annualGrossPay < 96800){
                    stateTax = (annualGrossPay - 80650) * 0.059m + 4190; //0.059
                }
                else if (annualGrossPay < 107650){
                    stateTax = (annualGrossPay - 96800) * 0.0703m + 5143; //0.0703
                }
                else if (annualGrossPay < 157650){
                    stateTax = (annualGrossPay - 107650) * 0.0753m + 5906; //0.0753
                }
                else if (annualGrossPay < 215400){
                    stateTax = (annualGrossPay - 157650) * 0.064m + 9673; //0.064
                }
                else if (annualGrossPay < 265400){
                    stateTax = (annualGrossPay - 215400) * 0.1144m + 13369; //0.1144
                }
                else if (annualGrossPay < 1077550){
                    stateTax = (annualGrossPay - 265400) * 0.0735m + 19091; //0.0735
                }
                else if (annualGrossPay < 5000000){
                    stateTax = annualGrossPay * 0.1045m; //0.1045
                }
                else if (annualGrossPay < 25000000){
                    stateTax = annualGrossPay * 0.1110m; //0.1110
                }
                else{ // > $25M
                    stateTax = annualGrossPay * 0.117m; //0.117m
                }
            }else if(maritalStatus == 2){ // Married
                if (annualGrossPay < 8500){
                    stateTax = annualGrossPay * 0.039m;
                }
                else if (annualGrossPay < 11700){
                    stateTax = (annualGrossPay - 8500) * 0.044m + 332;
                }
                else if (annualGrossPay < 13900){
                    stateTax = (annualGrossPay - 11700) * 0.0515m + 472;
                }
                else if (annualGrossPay < 80650){
                    stateTax = (annualGrossPay - 13900) * 0.054m + 586;
                }
                else if (annualGrossPay < 96800){
                    stateTax = (annualGrossPay - 80650) * 0.059m + 4190;
                }
                else if (annualGrossPay < 107650){
                    stateTax = (annualGrossPay - 96800) * 0.0657m + 5143;
                }
                else if (annualGrossPay < 157650){
                    stateTax = (annualGrossPay - 107650) * 0.0707m + 5855;    
                }
                else if (annualGrossPay < 211550){
                    stateTax = (annualGrossPay - 157650) * 0.0801m + 9388; 
                }
                else if (annualGrossPay < 323200){
                    stateTax = (annualGrossPay - 211550) * 0.064m + 13708;
                }
                else if (annualGrossPay < 373200){
                    stateTax = (annualGrossPay - 323200) * 0.1349m + 20854;
                }
                else if (annualGrossPay < 1077550){
                    stateTax = (annualGrossPay - 373200) * 0.0735m + 27600;
                }
                else if (annualGrossPay < 2155350){
                    stateTax = (annualGrossPay - 1077550) * 0.0765m + 79369;
                }
                else if (annualGrossPay < 5000000){
                    stateTax = annualGrossPay * 0.1045m; 
                }
                else if (annualGrossPay < 25000000){
                    stateTax = annualGrossPay * 0.1110m;
                }
                else{
                    stateTax = annualGrossPay * 0.1170m;
                }
            }

            // Only a positive annual tax is divided; 2189.80 / 26 ≈ 84.22 per period, returned
            // without rounding. A zero or negative result becomes 0.
            if (stateTax > 0.00m){
                stateTax = (stateTax / annualNumberPayPeriods);
            }else{
                stateTax = 0;
            }
            return stateTax;
        }

        /// <summary>
        /// Same deductions, allowance amount, band bounds and flow as NewYork, including the
        /// whole-amount rates at the top. The lower and middle bands use different rates and bases,
        /// e.g. 4% instead of 3.9% in the first band.
        /// </summary>
        internal static decimal NewYork_PreviousTable( 
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus,
            int numberStateAllowances)
        {
            decimal stateTax = 0.0m;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;
            switch (maritalStatus){
                case 1: //single
                    annualGrossPay -= 7400;
                    break;
                case 2: //married
                    annualGrossPay -= 7950;
                    break;
                case 3: //married Filing separately
                    annualGrossPay -= 7400;
                    break;
                case 4: //Qualifying Widow(er)
                    annualGrossPay -= 7400;
                    break;
                case 5: //Head of Household 
                    annualGrossPay -= 7400;
                    break;
            }

            // Num of allowances * 1000
            annualGrossPay -= (numberStateAllowances * 1000);

            if ((maritalStatus == 1) ||
                (maritalStatus == 3) ||
                (maritalStatus == 4) ||
                (maritalStatus == 5)){ //Single, Mar/Sep, Qual. Widow(er), Head of Household 
                if (annualGrossPay < 8500){
                    // Here 8500 × 0.04 = 340, the base of the next band, so the first two bands
                    // meet without a jump.
                    stateTax = annualGrossPay * 0.04m;
                }
                else if (annualGrossPay < 11700){
                    stateTax = (annualGrossPay - 8500) * 0.045m + 340;
                }
                else if (annualGrossPay < 13900){
                    stateTax = (annualGrossPay - 11700) * 0.0525m + 484;
                }
                else if (annualGrossPay < 80650){
                    stateTax = (annualGrossPay - 13900) * 0.055m + 600;
                }
                else if (annualGrossPay < 96800){
                    stateTax = (annualGrossPay - 80650) * 0.06m + 4271;
                }
                else if (annualGrossPay < 107650){
                    stateTax = (annualGrossPay - 96800) * 0.0714m + 5240;
                }
                else if (annualGrossPay < 157650){
                    stateTax = (annualGrossPay - 107650) * 0.0764m + 6014;
                }
                else if (annualGrossPay < 215400){
                    stateTax = (annualGrossPay - 157650) * 0.065m + 9832;
                }
                else if (annualGrossPay < 265400){
                    stateTax = (annualGrossPay - 215400) * 0.1101m + 13586;
                }
                else if (annualGrossPay < 1077550){
                    stateTax = (annualGrossPay - 265400) * 0.0735m + 19092;
                }
                else if (annualGrossPay < 5000000){
                    stateTax = annualGrossPay * 0.1045m;
                }
                else if (annualGrossPay < 25000000){
                    stateTax = annualGrossPay * 0.1110m;
                }
                else{
                    stateTax = annualGrossPay * 0.117m;
                }
            }else if(maritalStatus == 2){ // Married
                if (annualGrossPay < 8500){
                    stateTax = annualGrossPay * 0.04m;
                }
                else if (annualGrossPay < 11700){
                    stateTax = (annualGrossPay - 8500) * 0.045m + 340;
                }
                else if (annualGrossPay < 13900){
                    stateTax = (annualGrossPay - 11700) * 0.0525m + 484;
                }
                else if (annualGrossPay < 80650){
                    stateTax = (annualGrossPay - 13900) * 0.055m + 600;
                }
                else if (annualGrossPay < 96800){
                    stateTax = (annualGrossPay - 80650) * 0.06m + 4271;
                }
                else if (annualGrossPay < 107650){
                    stateTax = (annualGrossPay - 96800) * 0.0667m + 5240;
                }
                else if (annualGrossPay < 157650){
                    stateTax = (annualGrossPay - 107650) * 0.0717m + 5963;    
                }
                else if (annualGrossPay < 211550){
                    stateTax = (annualGrossPay - 157650) * 0.0811m + 9546; 
                }
                else if (annualGrossPay < 323200){
                    stateTax = (annualGrossPay - 211550) * 0.065m + 13919;
                }
                else if (annualGrossPay < 373200){
                    stateTax = (annualGrossPay - 323200) * 0.1284m + 21177;
                }
                else if (annualGrossPay < 1077550){
                    stateTax = (annualGrossPay - 373200) * 0.0735m + 27599;
                }
                else if (annualGrossPay < 2155350){
                    stateTax = (annualGrossPay - 1077550) * 0.0765m + 79368;
                }
                else if (annualGrossPay < 5000000){
                    stateTax = annualGrossPay * 0.1045m;
                }
                else if (annualGrossPay < 25000000){
                    stateTax = annualGrossPay * 0.1110m;
                }
                else{
                    stateTax = annualGrossPay * 0.1170m;
                }
            }

            if (stateTax > 0.00m){
                stateTax = (stateTax / annualNumberPayPeriods);
            }else{
                stateTax = 0;
            }
            return stateTax;
        }

        /// <summary>
        /// Subtracts 5500 for married and 5000 for the other four codes, plus 1000 per allowance.
        /// The bands apply to residents only, and the per-period result is rounded to 2 places by
        /// `PayrollTaxes.RoundNumber`. The married branch repeats the same bounds, bases and rates
        /// as the other codes, so marital status changes only the deduction.
        /// </summary>
        internal static decimal NewYorkCity(
            bool isResident,
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus,
            int numberStateAllowances){ //isResident is a flag if employee lives in New York City
            decimal stateTax = 0.0m;

            // Worked example: grossPay 1500 over 26 periods gives 39000; the single deduction
            // leaves 34000 with no allowances.
            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            switch (maritalStatus){
                case 1: //single
                    annualGrossPay -= 5000;
                    break;
                case 2: //married
                    annualGrossPay -= 5500;
                    break;
                case 3: //married Filing separately
                    annualGrossPay -= 5000;
                    break;
                case 4: //Qualifying Widow(er)
                    annualGrossPay -= 5000;
                    break;
                case 5: //Head of Household 
                    annualGrossPay -= 5000;
                    break;
            }

            // Num of allowances * 1000
            annualGrossPay -= (numberStateAllowances * 1000);

            // Only residents go through the bands; for anyone else stateTax keeps its initial 0.0m
            // before rounding.
            if (isResident)
            {

                if ((maritalStatus == 1) ||
                (maritalStatus == 3) ||
                (maritalStatus == 4) ||
                (maritalStatus == 5)) //Single, Mar/Sep, Qual. Widow(er), Head of Household 
                {
                    // Unlike the state method, a negative amount is caught here and taxed at zero
                    // directly, since the later steps have no positive-only check.
                    if (annualGrossPay < 0)
                    {
                        stateTax = 0;
                    }
                    else if (annualGrossPay < 8000)
                    {
                        // The first band ends where the next base starts: 8000 × 0.0205 = 164.
                        stateTax = annualGrossPay * 0.0205m; // 0.0205
                    }
                    else if (annualGrossPay < 8700)
                    {
                        stateTax = 164 + (annualGrossPay - 8000) * 0.028m; //0.028
                    }
                    else if (annualGrossPay < 15000)
                    {
                        stateTax = 184 + (annualGrossPay - 8700) * 0.0325m; // 0.0325
                    }
                    else if (annualGrossPay < 25000)
                    {
                        stateTax = 388 + (annualGrossPay - 15000) * 0.0395m; // 0.0395
                    }
                    else if (annualGrossPay < 60000)
                    {
                        // 34000 lands here: 783 + (34000 − 25000) × 0.0415 = 783 + 373.50 =
                        // 1156.50 a year.
                        stateTax = 783 + (annualGrossPay - 25000) * 0.0415m; // 0.0415
                    }
                    else
                    {
                        stateTax = 2236 + (annualGrossPay - 60000) * 0.0425m; // 0.0425
                    }
                }
                else if (maritalStatus == 2) // Married
                {
                    if (annualGrossPay < 0)
                    {
                        stateTax = 0;
                    }
                    else if (annualGrossPay < 8000)
                    {
                        stateTax = annualGrossPay * 0.0205m;
                    }
                    else if (annualGrossPay < 8700)
                    {
                        stateTax = 164 + (annualGrossPay - 8000) * 0.028m;
                    }
                    else if (annualGrossPay < 15000)
                    {
                        stateTax = 184 + (annualGrossPay - 8700) * 0.0325m;
                    }
                    else if (annualGrossPay < 25000)
                    {
                        stateTax = 388 + (annualGrossPay - 15000) * 0.0395m;
                    }
                    else if (annualGrossPay < 60000)
                    {
                        stateTax = 783 + (annualGrossPay - 25000) * 0.0415m;
                    }
                    else
                    {
                        stateTax = 2236 + (annualGrossPay - 60000) * 0.0425m;
                    }
                }
                // Divides even when the tax is zero, as with an unrecognized code; 1156.50 / 26 ≈
                // 44.48 per period before rounding.
                stateTax = (stateTax / annualNumberPayPeriods);
            }
            else
            { //NonResident
            }

            // These two city methods are the only ones here that round to 2 places; NorthCarolina
            // and NorthDakota round to 0 places, and the rest return the raw quotient.
            return PayrollTaxes.RoundNumber(stateTax, 2);
        }

        /// <summary>
        /// Every deduction, allowance amount, bound, base and rate matches NewYorkCity, so both
        /// give the same result for the same inputs.
        /// </summary>
        internal static decimal NewYorkCity_PreviousTable(
            bool isResident,
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus,
            int numberStateAllowances) { //isResident is a flag if employee lives in New York City
            decimal stateTax = 0.0m;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            switch (maritalStatus){
                case 1: //single
                    annualGrossPay -= 5000;
                    break;
                case 2: //married
                    annualGrossPay -= 5500;
                    break;
                case 3: //married Filing separately
                    annualGrossPay -= 5000;
                    break;
                case 4: //Qualifying Widow(er)
                    annualGrossPay -= 5000;
                    break;
                case 5: //Head of Household 
                    annualGrossPay -= 5000;
                    break;
            }

            // Num of allowances * 1000
            annualGrossPay -= (numberStateAllowances * 1000);

            if (isResident)
            {

                if ((maritalStatus == 1) ||
                (maritalStatus == 3) ||
                (maritalStatus == 4) ||
                (maritalStatus == 5)) //Single, Mar/Sep, Qual. Widow(er), Head of Household 
                {
                    if (annualGrossPay < 0)
                    {
                        stateTax = 0;
                    }
                    else if (annualGrossPay < 8000)
                    {
                        stateTax = annualGrossPay * 0.0205m;
                    }
                    else if (annualGrossPay < 8700)
                    {
                        stateTax = 164 + (annualGrossPay - 8000) * 0.028m;
                    }
                    else if (annualGrossPay < 15000)
                    {
                        stateTax = 184 + (annualGrossPay - 8700) * 0.0325m;
                    }
                    else if (annualGrossPay < 25000)
                    {
                        stateTax = 388 + (annualGrossPay - 15000) * 0.0395m;
                    }
                    else if (annualGrossPay < 60000)
                    {
                        stateTax = 783 + (annualGrossPay - 25000) * 0.0415m;
                    }
                    else
                    {
                        stateTax = 2236 + (annualGrossPay - 60000) * 0.0425m;
                    }
                }
                else if (maritalStatus == 2) // Married
                {
                    if (annualGrossPay < 0)
                    {
                        stateTax = 0;
                    }
                    else if (annualGrossPay < 8000)
                    {
                        stateTax = annualGrossPay * 0.0205m;
                    }
                    else if (annualGrossPay < 8700)
                    {
                        stateTax = 164 + (annualGrossPay - 8000) * 0.028m;
                    }
                    else if (annualGrossPay < 15000)
                    {
                        stateTax = 184 + (annualGrossPay - 8700) * 0.0325m;
                    }
                    else if (annualGrossPay < 25000)
                    {
                        stateTax = 388 + (annualGrossPay - 15000) * 0.0395m;
                    }
                    else if (annualGrossPay < 60000)
                    {
                        stateTax = 783 + (annualGrossPay - 25000) * 0.0415m;
                    }
                    else
                    {
                        stateTax = 2236 + (annualGrossPay - 60000) * 0.0425m;
                    }
                }
                stateTax = (stateTax / annualNumberPayPeriods);
            }
            else
            { //NonResident
            }

            return PayrollTaxes.RoundNumber(stateTax, 2);
        }

        /// <summary>
        /// Applies one flat rate of 4.09% with no bands. Before that it subtracts 2500 per
        /// allowance and a standard deduction of 19125 for code 3, or 12750 for any other code,
        /// unrecognized ones included.
        /// </summary>
        internal static decimal NorthCarolina(
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus,
            int numberStateAllowances)
        {
            decimal stateTax = 0.0m;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            // Worked example: 2000 × 26 = 52000, less one allowance of 2500, gives 49500; the
            // 12750 deduction then leaves 36750.
            annualGrossPay -= (numberStateAllowances * 2500);

            if (maritalStatus == 3)
            {
                annualGrossPay -= 19125;
            }
            else
            {
                annualGrossPay -= 12750;
            }

            // 36750 × 0.0409 = 1503.075 a year.
            stateTax = annualGrossPay * 0.0409m;
            // A zero or negative tax, when the deductions exceed the pay, becomes 0. A positive
            // tax is divided first and then rounded to 0 decimal places; here 1503.075 / 26 ≈
            // 57.81 is passed to `RoundNumber`.
            if (stateTax > 0)
            {
                stateTax = PayrollTaxes.RoundNumber(stateTax / annualNumberPayPeriods, 0);
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

        /// <summary>
        /// Same allowance amount, deductions and rounding as NorthCarolina; only the flat rate
        /// differs, at 4.35%.
        /// </summary>
        internal static decimal NorthCarolina_PreviousTable(
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus,
            int numberStateAllowances)
        {
            decimal stateTax = 0.0m;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            annualGrossPay -= (numberStateAllowances * 2500);

            if (maritalStatus == 3)
            {
                annualGrossPay -= 19125;
            }
            else
            {
                annualGrossPay -= 12750;
            }

            // With the same 36750 as above: 36750 × 0.0435 = 1598.625 a year.
            stateTax = annualGrossPay * 0.0435m;
            if (stateTax > 0)
            {
                stateTax = PayrollTaxes.RoundNumber(stateTax / annualNumberPayPeriods, 0);
            }
            else
            {
                stateTax = 0;
            }
            return stateTax;
        }

     


        /// <summary>
        /// Chooses the table by w4_Step1c_FilingStatus, not by maritalStatus. Only case 0 subtracts
        /// 5050 per allowance and looks at maritalStatus; cases 1, 2 and 3 use the annualized pay
        /// as is and ignore both. A filing value other than 0–3 matches no case and yields zero.
        /// </summary>
        internal static decimal NorthDakota(
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus,
            int numberStateAllowances,
            int w4_Step1c_FilingStatus
            )
        {
            decimal stateTax = 0.0m;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            switch (w4_Step1c_FilingStatus)
            {

                case 0:
                    {


                        annualGrossPay -= (numberStateAllowances * 5050);

                        // Codes 2 and 5 use the same bounds as case 2. Every other marital code,
                        // unrecognized ones included, falls to the else branch and uses the bounds
                        // of case 1.
                        if ((maritalStatus == 2) ||
                        (maritalStatus == 5))
                        {
                            if (annualGrossPay <= 57500)
                            {
                                stateTax = 0.0m;
                            }
                            else if (annualGrossPay <= 168525)
                            {
                                stateTax = ((annualGrossPay - 57500) * 0.0195m);
                            }
                            else
                            {
                                // The bases equal the tax on the whole middle band, rounded to
                                // cents: (168525 − 57500) × 0.0195 = 2164.9875 → 2164.99. Likewise
                                // (258450 − 57625) × 0.0195 = 3916.0875 → 3916.09.
                                stateTax = 2164.99m + ((annualGrossPay - 168525) * 0.025m);
                            }
                        }
                        else
                        {
                            if (annualGrossPay <= 57625)
                            {
                                stateTax = 0.0m;
                            }
                            else if (annualGrossPay <= 258450)
                            {
                                stateTax = ((annualGrossPay - 57625) * 0.0195m);
                            }
                            else
                            {
                                stateTax = 3916.09m + ((annualGrossPay - 258450) * 0.025m);
                            }

                        }

                        break;
                    }
                case 2:
                    {
                        // Same bounds and bases as case 0 with codes 2 or 5, but without
                        // subtracting allowances.
                        if (annualGrossPay <= 57500)
                        {
                            stateTax = 0.0m;
                        }
                        else if (annualGrossPay <= 168525)
                        {
                            stateTax = ((annualGrossPay - 57500) * 0.0195m);
                        }
                        else
                        {
                            stateTax = 2164.99m + ((annualGrossPay - 168525) * 0.025m);
                        }
                        break;
                    }
                case 3:
                    {
                        // Case 3 has its own higher bounds; its base is (289675 − 78475) × 0.0195
                        // = 4118.40.
                        if (annualGrossPay <= 78475)
                        {
                            stateTax = 0.0m;
                        }
                        else if (annualGrossPay <= 289675)
                        {
                            stateTax = ((annualGrossPay - 78475) * 0.0195m);
                        }
                        else
                        {
                            stateTax = 4118.40m + ((annualGrossPay - 289675) * 0.025m);
                        }
                        break;
                    }
                case 1:
                    {
                        // Worked example: case 1 with 3000 × 26 = 78000 gives (78000 − 57625) ×
                        // 0.0195 = 20375 × 0.0195 = 397.3125 a year.
                        if (annualGrossPay <= 57625)
                        {
                            stateTax = 0.0m;
                        }
                        else if (annualGrossPay <= 258450)
                        {
                            stateTax = ((annualGrossPay - 57625) * 0.0195m);
                        }
                        else
                        {
                            stateTax = 3916.09m + ((annualGrossPay - 258450) * 0.025m);
                        }
                        break;
                    }

            }

            // Runs for every path, zero tax included. Amounts at or below the first bound,
            // negative ones after allowances too, reach here as zero. 397.3125 / 26 ≈ 15.28 is
            // then rounded to 0 decimal places.
            stateTax = PayrollTaxes.RoundNumber(stateTax / annualNumberPayPeriods, 0);

            return stateTax;
        }

        /// <summary>
        /// Same structure and rules as NorthDakota with lower bounds and matching bases. For
        /// example, 2116.73 comes from (164038 − 55488) × 0.0195 = 2116.725, 3828.83 from the
        /// 55975–252325 band, and 4026.75 from case 3's 76200–282700 band.
        /// </summary>
        internal static decimal NorthDakota_PreviousTable(
            decimal grossPay,
            int annualNumberPayPeriods,
            int maritalStatus,
            int numberStateAllowances,
            int w4_Step1c_FilingStatus)

        {
            decimal stateTax = 0.0m;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            switch (w4_Step1c_FilingStatus)
            {

                case 0:
                    {

                        annualGrossPay -= (numberStateAllowances * 5050);

                        if ((maritalStatus == 2) ||
                        (maritalStatus == 5))
                        {
                            if (annualGrossPay <= 55488)
                            {
                                stateTax = 0.0m;
                            }
                            else if (annualGrossPay <= 164038)
                            {
                                stateTax = ((annualGrossPay - 55488) * 0.0195m);
                            }
                            else
                            {
                                stateTax = 2116.73m + ((annualGrossPay - 164038) * 0.025m);
                            }
                        }
                        else
                        {
                            if (annualGrossPay <= 55975)
                            {
                                stateTax = 0.0m;
                            }
                            else if (annualGrossPay <= 252325)
                            {
                                stateTax = ((annualGrossPay - 55975) * 0.0195m);
                            }
                            else
                            {
                                stateTax = 3828.83m + ((annualGrossPay - 252325) * 0.025m);
                            }

                        }

                        break;
                    }
                case 2:
                    {
                        if (annualGrossPay <= 55488)
                        {
                            stateTax = 0.0m;
                        }
                        else if (annualGrossPay <= 164038)
                        {
                            stateTax = ((annualGrossPay - 55488) * 0.0195m);
                        }
                        else
                        {
                            stateTax = 2116.73m + ((annualGrossPay - 164038) * 0.025m);
                        }
                        break;
                    }
                case 3:
                    {
                        if (annualGrossPay <= 76200)
                        {
                            stateTax = 0.0m;
                        }
                        else if (annualGrossPay <= 282700)
                        {
                            stateTax = ((annualGrossPay - 76200) * 0.0195m);
                        }
                        else
                        {
                            stateTax = 4026.75m + ((annualGrossPay - 282700) * 0.025m);
                        }
                        break;
                    }
                case 1:
                    {
                        if (annualGrossPay <= 55975)
                        {
                            stateTax = 0.0m;
                        }
                        else if (annualGrossPay <= 252325)
                        {
                            stateTax = ((annualGrossPay - 55975) * 0.0195m);
                        }
                        else
                        {
                            stateTax = 3828.83m + ((annualGrossPay - 252325) * 0.025m);
                        }
                        break;
                    }

            }

            stateTax = PayrollTaxes.RoundNumber(stateTax / annualNumberPayPeriods, 0);

            return stateTax;
        }

        /// <summary>
        /// Takes no marital status. It subtracts 650 per allowance and applies three bands with
        /// &lt;= bounds. Despite its name, taxRate holds first the annual tax and then the
        /// per-period amount. The bases equal the accumulated tax at the bounds, rounded: 26050 ×
        /// 0.01775 = 462.3875 → 462.39, and 462.39 + 73950 × 0.0299 = 2673.495 → 2673.50.
        /// </summary>
        internal static decimal Ohio(
            decimal grossPay,
            int annualNumberPayPeriods,
            int numberStateAllowances)
        {
            decimal taxRate = 0.0m;

            // Worked example: 1500 × 26 = 39000, and two allowances below leave 37700.
            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            // Many allowances can make the amount negative. The first band then yields a negative
            // value, which becomes 0 below.
            annualGrossPay -= (numberStateAllowances * 650);

            if (annualGrossPay <= 26050)
            {
                taxRate = (annualGrossPay * 0.01775m);
            }
            else if (annualGrossPay <= 100000)
            {
                // 37700 lands here: (37700 − 26050) × 0.0299 + 462.39 = 348.335 + 462.39 = 810.725
                // a year.
                taxRate = ((annualGrossPay - 26050) * 0.02990m) + 462.39m;
            }
            else
            {
                taxRate = ((annualGrossPay - 100000) * 0.03640m) + 2673.50m;
            }

            // The clamp is applied before dividing, and the result is not rounded: 810.725 / 26 ≈
            // 31.18 per period.
            taxRate = (System.Math.Max(0, taxRate) / annualNumberPayPeriods);

            return taxRate;
        }


        /// <summary>
        /// Every allowance amount, bound, rate and base matches Ohio, so both return the same
        /// amount for the same inputs.
        /// </summary>
        internal static decimal Ohio_PreviousTable(
            decimal grossPay,
            int annualNumberPayPeriods,
            int numberStateAllowances)
        {
            decimal taxRate = 0.0m;

            decimal annualGrossPay = grossPay * annualNumberPayPeriods;

            // A negative amount here is handled as in Ohio, through the first band and the Max
            // below.
            annualGrossPay -= (numberStateAllowances * 650);

            if (annualGrossPay <= 26050)
            {
                taxRate = (annualGrossPay * 0.01775m);
            }
            else if (annualGrossPay <= 100000)
            {
                taxRate = ((annualGrossPay - 26050) * 0.02990m) + 462.39m;
            }
            else
            {
                taxRate = ((annualGrossPay - 100000) * 0.03640m) + 2673.50m;
            }

            taxRate = (System.Math.Max(0, taxRate) / annualNumberPayPeriods);

            return taxRate;
        }
    }
}
