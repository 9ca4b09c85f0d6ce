/*
 * Computes per-pay federal and provincial income tax withholding for Canadian payroll from
 * bracket, credit and claim-code tables held in static lists. A regular pay is annualized into
 * taxable income (gross times pay periods, less deductions). That income then passes through
 * factor helpers: rates R/V, bracket constants K/KP, credits K1 to K5P, the Ontario surtax and
 * extra tax, reductions and labour-fund credits. The annual tax is divided back by the pay
 * periods. A bonus is taxed as the annual tax with the current bonus minus the annual tax without
 * it. Quebec takes separate branches throughout, and PayrollTaxes_Canada supplies the annual
 * maximums used for the CPP, EI and PPIP credit bases.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 1591

namespace ZalriRix.PayrollTax
{
    /// <summary>
    /// Static holder of the tables and the calculation chain; the shown code never modifies the
    /// lists, so every call reads the same table data.
    /// </summary>
    class TaxTables_Canada
    {
        #region TaxConstants

        /// <summary>
        /// Upper bounds of the federal brackets, ascending. Lookups pick the first index whose
        /// bound is at least the annual income, and the int.MaxValue sentinel gives a match for any
        /// income up to that value. Index x lines up with Federal_BracketRates[x] and
        /// Federal_BracketKs[x], so the three lists must keep the same length and order. Example:
        /// income 60000 exceeds 58523 but not 117045, so index 1 is chosen.
        /// </summary>
        static List<int> Federal_BracketThresholds = new List<int> { 58523, 117045, 181440, 258482, int.MaxValue };
        /// <summary>
        /// Element 0 is also the rate that turns every federal credit amount (K1, K2, K4) into tax.
        /// Changing it therefore moves the credits as well as the lowest bracket.
        /// </summary>
        static List<decimal> Federal_BracketRates = new List<decimal> { 0.14M, 0.205M, 0.26M, 0.29M, 0.33M };

        // Put basic amount constants here.  The rest should get passed in as parameters to the Calculation functions.

        const decimal FederallyRegistered_LcfRate = 0M;
        /// <summary>
        /// The provincially registered part of the labour-sponsored funds credit is 15% of the
        /// purchase, capped by ProvinciallyRegistered_LcfAmount. The federally registered rate and
        /// cap are both zero, so that part adds nothing for a non-negative purchase.
        /// </summary>
        const decimal ProvinciallyRegistered_LcfRate = 0.15M;
        /// <summary>
        /// Applied in T1 only when the province code is not found in the Canadian list: T1 becomes
        /// T3 plus 48% of T3, less LCF.
        /// </summary>
        const decimal OutsideCanada_SurtaxRate = 0.48M;

        // Alberta
        const int Federal_CEA = 1501;
        /// <summary>
        /// Cap paired with the zero federal rate, so min(0 × purchase, 0) is 0 for any non-negative
        /// purchase.
        /// </summary>
        const int FederallyRegistered_LcfAmount = 0;
        /// <summary>
        /// Example: a 6000 provincially registered purchase gives 0.15 × 6000 = 900, cut to 750.
        /// V2_Extra_Tax also reads this constant as one of its Ontario tier values.
        /// </summary>
        const int ProvinciallyRegistered_LcfAmount = 750;

        /// <summary>
        /// Six Alberta brackets, aligned index for index with Alberta_BracketRates and
        /// Alberta_BracketKPs.
        /// </summary>
        static List<int> Alberta_BracketThresholds = new List<int> { 61200, 154259, 185111, 246813, 370220, int.MaxValue };
        /// <summary>
        /// Element 0 (8%) also prices the Alberta claim-code credit K1P and the CPP/EI credit K2P,
        /// and is the income rate in the K5P comparison.
        /// </summary>
        static List<decimal> Alberta_BracketRates = new List<decimal> { 0.08M, 0.10M, 0.12M, 0.13M, 0.14M, 0.15M };

        // British Columbia
        const int BritishColumbia_S2 = 575;

        /// <summary>
        /// Seven BC brackets, aligned with BritishColumbia_BracketRates and
        /// BritishColumbia_BracketKPs.
        /// </summary>
        static List<int> BritishColumbia_BracketThresholds = new List<int> { 50363, 100728, 115648, 140430, 190405, 265545, int.MaxValue };
        /// <summary>
        /// Element 0 (5.06%) is the BC credit rate used by K1P and K2P.
        /// </summary>
        static List<decimal> BritishColumbia_BracketRates = new List<decimal> { 0.0506M, 0.0770M, 0.1050M, 0.12290M, 0.1470M, 0.1680M, 0.2050M };
        
        /// <summary>
        /// Income bounds for the BC reduction S. At or below the first bound, the 575 amount
        /// applies, capped by T4. Between the two bounds, it shrinks by 3.56% of income over 25570.
        /// Above the second bound, S is zero.
        /// </summary>
        static List<decimal> BritishColumbia_S_BracketThresholds = new List<decimal> { 25570M, 41722M };
        /// <summary>
        /// Only element 1 is read, and it is divided by 100 where used, so 3.56 means 3.56%. At the
        /// upper bound, 575 − (41722 − 25570) × 0.0356 = 575 − 575.01, effectively zero.
        /// </summary>
        static List<decimal> BritishColumbia_S_BracketRates = new List<decimal> { 0M, 3.56M };
        
        // Manitoba
        const int Manitoba_LcpAmount = 1800;

        /// <summary>
        /// Three Manitoba brackets, aligned with Manitoba_BracketRates and Manitoba_BracketKPs.
        /// </summary>
        static List<int> Manitoba_BracketThresholds = new List<int> { 47000, 100000, int.MaxValue };
        /// <summary>
        /// Element 0 (10.8%) prices the Manitoba basic personal amount and the K2P credit.
        /// </summary>
        static List<decimal> Manitoba_BracketRates = new List<decimal> { 0.108M, 0.1275M, 0.174M };
        /// <summary>
        /// Manitoba labour fund credit: 15% of the combined federal and provincial purchase, capped
        /// at Manitoba_LcpAmount.
        /// </summary>
        const decimal Manitoba_LcpRate = 0.15M;

        // New Brunswick
        const int NewBrunswick_LcpAmount = 2000;

        /// <summary>
        /// Four New Brunswick brackets, aligned with the rates and KPs below.
        /// </summary>
        static List<int> NewBrunswick_BracketThresholds = new List<int> { 52333, 104666, 193861, int.MaxValue };
        static List<decimal> NewBrunswick_BracketRates = new List<decimal> { 0.0940M, 0.14M, 0.160M, 0.1950M };
        /// <summary>
        /// New Brunswick labour fund credit: 20% of the combined purchase, capped at
        /// NewBrunswick_LcpAmount (2000).
        /// </summary>
        const decimal NewBrunswick_LcpRate = 0.20M;

        // Newfoundland and Labrador
        static List<int> NewfoundlandLabrador_BracketThresholds = new List<int> { 44678, 89354, 159528, 223340, 285319, 570638, 1141275, int.MaxValue };
        /// <summary>
        /// Eight Newfoundland and Labrador rates, one per threshold above and per entry of
        /// NewfoundlandLabrador_BracketKPs.
        /// </summary>
        static List<decimal> NewfoundlandLabrador_BracketRates = new List<decimal> { 0.087M, 0.145M, 0.158M, 0.1780M, 0.1980M, 0.2080M, 0.2130M, 0.2180M };

        // Northwest Territories
        static List<int> NorthwestTerritories_BracketThresholds = new List<int> { 53003, 106009, 172346, int.MaxValue };
        /// <summary>
        /// Four Northwest Territories rates, aligned with the thresholds above; element 0 is the
        /// credit rate.
        /// </summary>
        static List<decimal> NorthwestTerritories_BracketRates = new List<decimal> { 0.0590M, 0.0860M, 0.122M, 0.14050M };

        // Nova Scotia
        const int NovaScotia_LcpAmount = 2000;

        /// <summary>
        /// Five Nova Scotia brackets, aligned with the rates and KPs.
        /// </summary>
        static List<int> NovaScotia_BracketThresholds = new List<int> { 30995, 61991, 97417, 157124, int.MaxValue };
        static List<decimal> NovaScotia_BracketRates = new List<decimal> { 0.0879M, 0.1495M, 0.1667M, 0.175M, 0.21M };
        /// <summary>
        /// Nova Scotia labour fund credit: 20% of the combined purchase, capped at
        /// NovaScotia_LcpAmount (2000).
        /// </summary>
        const decimal NovaScotia_LcpRate = 0.20M;

        // Nunavut
        static List<int> Nunavut_BracketThresholds = new List<int> { 55801, 111602, 181439, int.MaxValue };
        /// <summary>
        /// Four Nunavut rates; element 0 (4%) is the credit rate applied to the Nunavut claim-code
        /// table.
        /// </summary>
        static List<decimal> Nunavut_BracketRates = new List<decimal> { 0.04M, 0.07M, 0.09M, 0.115M };

        // Ontario
        const int Ontario_S2 = 300;
        /// <summary>
        /// Added per disabled dependant in the Ontario reduction S as Y = 554 × disabledDependents.
        /// Two dependants add 1108 to the 300 base before it is doubled.
        /// </summary>
        const int Ontario_YAllowance = 554;

        /// <summary>
        /// Five Ontario brackets, aligned with Ontario_BracketRates and Ontario_BracketKPs.
        /// </summary>
        static List<int> Ontario_BracketThresholds = new List<int> { 53891, 107785, 150000, 220000, int.MaxValue };
        /// <summary>
        /// Element 0 (5.05%) is the Ontario credit rate for K1P and K2P.
        /// </summary>
        static List<decimal> Ontario_BracketRates = new List<decimal> { 0.0505M, 0.0915M, 0.1116M, 0.1216M, 0.1316M };
        
        /// <summary>
        /// These bounds apply to basic Ontario provincial tax (T4), not to income. Tax over 5818
        /// draws 20% and tax over 7446 draws a further 36%.
        /// </summary>
        static List<int> Ontario_V1Brackets = new List<int> { 5818, 7446, int.MaxValue };
        /// <summary>
        /// Element 0 is zero because no surtax applies up to the first bound; the V1 loop never
        /// reads it.
        /// </summary>
        static List<decimal> Ontario_V1Rates = new List<decimal> { 0M, 0.2M, 0.36M };

        // Prince Edward Island
        static List<int> PrinceEdwardIsland_BracketThresholds = new List<int> { 33928, 65820, 106890, 142250, int.MaxValue };
        /// <summary>
        /// Five Prince Edward Island rates aligned with the thresholds above; element 0 (9.5%) is
        /// the credit rate.
        /// </summary>
        static List<decimal> PrinceEdwardIsland_BracketRates = new List<decimal> { 0.095M, 0.1347M, 0.166M, 0.1762M, 0.19M };

        // Quebec
        static List<int> Quebec_BracketThresholds = new List<int> { 54345, 108680, 132245, int.MaxValue };
        /// <summary>
        /// Four Quebec rates. Quebec uses them through V and KP only; its provincial credits come
        /// from the Quebec constants below, not from element 0.
        /// </summary>
        static List<decimal> Quebec_BracketRates = new List<decimal> { 0.14M, 0.19M, 0.24M, 0.2575M };

        /// <summary>
        /// Read only in the Quebec branch of T1. It is applied to T3 itself, not to T3 after LCF,
        /// and the product is rounded to cents before subtracting.
        /// </summary>
        const decimal Quebec_FederalAbatementRate = 0.165M; //J2-record number 16.5%
        /// <summary>
        /// Multiplies the Quebec personal credit amount E after E has been rounded to whole
        /// dollars.
        /// </summary>
        const decimal Quebec_PersonalTaxCreditFactor = 0.14M;  //J3-record number 14%
        /// <summary>
        /// With the limit below, this caps the per-pay deduction at the lesser of 6% of gross and
        /// 1450 divided by the pay periods. Example: 26 periods and 2000 gross give min(120, 55.77)
        /// = 55.77.
        /// </summary>
        const decimal Quebec_EmploymentIncomeDeductionFactor = 0.06M;  //J4-record number 6%
        const decimal Quebec_EmploymentIncomeDeductionLimit = 1450;  //J4-record number $1450
        /// <summary>
        /// FTQ and Fondaction credits are annualized as periods × purchase × 15%. They are granted
        /// only while the year-to-date plus current purchases of both funds together stay below the
        /// limit below.
        /// </summary>
        const decimal Quebec_FtqCreditRate = 0.15M; //J5-record number 15%
        const decimal Quebec_FondactionCreditRate = 0.15M;  //J6-record number 15%
        /// <summary>
        /// The comparison is strict, so a combined total of exactly 5000 drops both credits for
        /// that pay.
        /// </summary>
        const decimal Quebec_FtqAndFondactionCreditLimit = 5000;
        /// <summary>
        /// Used only in the bonus path, as the flat Quebec provincial rate on a bonus when
        /// annualized pay plus the bonus stays at or under the threshold below.
        /// </summary>
        const decimal Quebec_BonusTaxRateUnderThreshhold = 0.07M; //Q2-record number 7%
        const decimal Quebec_BonusCalculationThreshhold = 18952; //$18952 annual
        /// <summary>
        /// Multiplier on the cooperative investment plan purchase added to the pension deduction in
        /// regular Quebec taxable income; at 1.00 the purchase is deducted in full.
        /// </summary>
        const decimal Quebec_CooperativeInvestmentPlanDeductionRate = 1.00M; //Q4-record number 100%

        // Saskatchewan
        const int Saskatchewan_LcpAmount = 875;

        /// <summary>
        /// Three Saskatchewan brackets, aligned with the rates and KPs.
        /// </summary>
        static List<int> Saskatchewan_BracketThresholds = new List<int> { 54532, 155805, int.MaxValue };
        static List<decimal> Saskatchewan_BracketRates = new List<decimal> { 0.105M, 0.125M, 0.145M };
        /// <summary>
        /// Saskatchewan labour fund credit: 17.5% of the combined purchase, capped at
        /// Saskatchewan_LcpAmount (875).
        /// </summary>
        const decimal Saskatchewan_LcpRate = 0.175M;

        // Yukon
        const int Yukon_CEA = 1501;

        /// <summary>
        /// Yukon shares its first three bounds with the federal table but adds a 500000 bound.
        /// </summary>
        static List<int> Yukon_BracketThresholds = new List<int> { 58523, 117045, 181440, 500000, int.MaxValue };
        /// <summary>
        /// Element 0 (6.4%) prices the Yukon basic personal amount, the Yukon employment credit K4P
        /// and K2P.
        /// </summary>
        static List<decimal> Yukon_BracketRates = new List<decimal> { 0.064M, 0.090M, 0.109M, 0.128M, 0.150M };

        //tax claim amounts
        static List<decimal> Alberta_ClaimCode_TCPs = new List<decimal> { 0M, 22769M, 24397.50M, 27654.50M, 30911.50M, 34168.50M, 37425.50M, 40682.50M, 43939.50M, 47196.50M, 50453.50M };
        /// <summary>
        /// Claim-code tables are indexed by TD1 claim code 0 to 10, and K1P multiplies the chosen
        /// entry by the province's lowest rate. Code 0 yields no credit because the lookup needs a
        /// code above zero, and codes of 11 or more fall outside the list and also yield zero.
        /// Manitoba and Yukon have no list because they compute their amounts in code, and Quebec
        /// uses E.
        /// </summary>
        static List<decimal> BritishColumbia_ClaimCode_TCPs = new List<decimal> { 0M, 13216M, 14703M, 17677M, 20651M, 23625M, 26599M, 29573M, 32547M, 35521M, 38495M };
        static List<decimal> NewBrunswick_ClaimCode_TCPs = new List<decimal> { 0M, 13664M, 15062.50M, 17859.50M, 20656.50M, 23453.50M, 26250.50M, 29047.50M, 31844.50M, 34641.50M, 37438.50M };
        static List<decimal> NewfoundlandLabrador_ClaimCode_TCPs = new List<decimal> { 0M, 11188M, 12396M, 14812M, 17228M, 19644M, 22060M, 24476M, 26892M, 29308M, 31724M };
        static List<decimal> NorthwestTerritories_ClaimCode_TCPs = new List<decimal> { 0M, 18198M, 19762.50M, 22891.50M, 26020.50M, 29149.50M, 32278.50M, 35407.50M, 38536.50M, 41665.50M, 44794.50M };
        static List<decimal> NovaScotia_ClaimCode_TCPs = new List<decimal> { 0M, 11932M, 12770M, 14446M, 16122M, 17798M, 19474M, 21150M, 22826M, 24502M, 26178M };
        static List<decimal> Nunavut_ClaimCode_TCPs = new List<decimal> { 0M, 19659M, 21248.50M, 24427.50M, 27606.50M, 30785.50M, 33964.50M, 37143.50M, 40322.50M, 43501.50M, 46680.50M };
        static List<decimal> Ontario_ClaimCode_TCPs = new List<decimal> { 0M, 12989M, 14388M, 17196M, 19984M, 22782M, 25580M, 28378M, 31176M, 33974M, 36772M };
        /// <summary>
        /// Example: PEI claim code 1 gives 0.095 × 15000 = 1425.00 as K1P.
        /// </summary>
        static List<decimal> PrinceEdwardIsland_ClaimCode_TCPs = new List<decimal> { 0M, 15000M, 15800M, 17400M, 19000M, 20600M, 22200M, 23800M, 25400M, 27000M, 28600M };
        static List<decimal> Saskatchewan_ClaimCode_TCPs = new List<decimal> { 0M, 20381M, 21627.50M, 24120.50M, 26613.50M, 29106.50M, 31599.50M, 34092.50M, 36585.50M, 39078.50M, 41571.50M };

        // Tax Reduction (the K variable, which is not K1, K2 or K2P, as they would be mute in the input text when displayed) bracket constants
        static List<int> Federal_BracketKs = new List<int> { 0, 3804, 10241, 15685, 26024 };
        /// <summary>
        /// Per-bracket constants subtracted from rate × income, aligned index for index with each
        /// province's thresholds. Element 0 is 0, so the lowest bracket is plain rate × income;
        /// Federal_BracketKs follows the same pattern. Example: Alberta income 100000 falls at
        /// index 1, giving 0.10 × 100000 − 1224 = 8776 before credits.
        /// </summary>
        static List<int> Alberta_BracketKPs = new List<int> { 0, 1224, 4309, 6160, 8628, 12331 };
        static List<int> BritishColumbia_BracketKPs = new List<int> { 0, 1330, 4150, 6220, 9604, 13603, 23428 };
        static List<int> Manitoba_BracketKPs = new List<int> { 0, 917, 5567 };
        static List<int> NewBrunswick_BracketKPs = new List<int> { 0, 2407, 4501, 11286 };
        static List<int> NewfoundlandLabrador_BracketKPs = new List<int> { 0, 2591, 3753, 6943, 11410, 14263, 17117, 22823 };
        static List<int> NorthwestTerritories_BracketKPs = new List<int> { 0, 1431, 5247, 8436 };
        static List<int> NovaScotia_BracketKPs = new List<int> { 0, 1909, 2976, 3784, 9283 };
        static List<int> Nunavut_BracketKPs = new List<int> { 0, 1674, 3906, 8442 };
        static List<int> Ontario_BracketKPs = new List<int> { 0, 2210, 4376, 5876, 8076 };
        static List<int> PrinceEdwardIsland_BracketKPs = new List<int> { 0, 1347, 3407, 4497, 6460 };
        /// <summary>
        /// Subtracted in the Quebec branch of T4 together with the Quebec-specific credits.
        /// </summary>
        static List<int> Quebec_BracketKPs = new List<int> { 0, 2717, 8151, 10465 };
        static List<int> Saskatchewan_BracketKPs = new List<int> { 0, 1091, 4207 };
        static List<int> Yukon_BracketKPs = new List<int> { 0, 1522, 3745, 7193, 18193 };
        #endregion

        #region MasterFunction

        /// <summary>
        /// Returns per-pay federal and provincial withholding for one regular pay. The order is:
        /// annual taxable income A, an early exit when A is negative, then the CPP/QPP, EI and
        /// (Quebec) PPIP credit bases. Federal T3 and T1 follow, divided by the pay periods. For
        /// listed provinces, provincial T4 and T2 are then divided the same way. The additional
        /// amounts L and L_Quebec are added after the division, so they are never annualized.
        /// </summary>
        internal static void CalculateFederalAndProvincialIncomeTaxes(
            int P_AnnualNumberPayPeriods,
            decimal I_GrossPay,
            decimal F_PensionPlanContributions,
            decimal F1_OtherDeductions,
            decimal F2_AlimonyPayments,
            decimal F5_AdditionalContributionForCPP,
            decimal U1_UnionDues,
            decimal HD_PrescribedZoneDeduction,
            decimal LCF_LabourSponsoredFunds_FederallyRegistered,
            decimal LCF_LabourSponsoredFunds_ProvinciallyRegistered,
            decimal L_AdditionalTax,

            decimal C_CanadaPensionPlanContribution,
            decimal C2_SecondCanadaPensionPlanContribution,
            decimal EI_EmploymentInsurancePremium,
            decimal K2Q3_ProvincialParentalInsurancePlanPremium,

            decimal K3_OtherFederalTaxCredits,
            decimal K3P_OtherProvincialTaxCredits,

            int td1_FederalClaimCode,
            int td1_ProvincialClaimCode,
            int disabledDependents,
            decimal E_Quebec_PersonalTaxCredits,
            decimal F_Quebec_CIPPurchase,
            decimal J_Quebec_SpecialDeductions,
            decimal K1_Quebec_SpecialCredits,
            decimal Q_Quebec_FTQPurchase,
            decimal Q1_Quebec_FondactionPurchase,
            decimal L_Quebec_AdditionalTax,

            decimal cppWages,
            decimal eiWages,
            decimal ytdCPPWages,
            decimal ytdEIWages,
            decimal ytdPPIPPremiums,
            decimal ytdQuebecFtqPurchases,
            decimal ytdQuebecFondactionPurchases,
            decimal employeePPIPMaxDolllars,

            string province,

            out decimal federalTax,
            out decimal provincialTax
            )

        {
            //CalculateFederalAndProvincialIncomeTaxes simulates the standard federal payroll "tax tables"         
            //and provincial payroll "tax tables":  Each given check and tax year would have unique totals
            //for the given check and would produce different taxes if passed through this formula.

            decimal cppTaxCreditBase = 0;
            // Quebec alone fills the PPIP base; elsewhere it stays 0, and K2 reads it only for
            // Quebec.
            decimal eiTaxCreditBase = 0;
            decimal ppipTaxCreditBase = 0;

            // Both outputs are set first so the early return below leaves them defined, with
            // provincial tax at zero.
            federalTax = 0;
            provincialTax = 0;

            // A - Annual Taxable Income
            decimal A_AnnualTaxableIncome = A_Annual_Taxable_Income(
                    P_AnnualNumberPayPeriods, I_GrossPay, F_PensionPlanContributions, F1_OtherDeductions,
                    F2_AlimonyPayments, C2_SecondCanadaPensionPlanContribution + F5_AdditionalContributionForCPP,
                    U1_UnionDues, HD_PrescribedZoneDeduction, L_AdditionalTax);

            // C2 and F5 were summed into the single F5 slot of the call above. A negative A
            // returns with only the additional tax L as federal withholding; an A of exactly zero
            // still runs the full calculation.
            if (A_AnnualTaxableIncome < 0) // negative federal taxes should not be withheld
            {
                federalTax = L_AdditionalTax;
                return;
            }

            // Supplies the annual maximums and the base-contribution split. It is only used to
            // build the credit bases here and is released afterwards.
            PayrollTaxes_Canada payrollTax = new PayrollTaxes_Canada();

            // Quebec reads the QPP and Quebec EI maximums and adds a PPIP base; every other code,
            // including unlisted ones, reads the CPP and standard EI maximums.
            if (province == "QC")
            {
                // Only the base portion of the pension contribution, as split by
                // Canada_Pension_Plan_Base_Contribution, feeds the credit. It is annualized by the
                // pay periods unless year-to-date plus this check's wages reach the maximum wage,
                // in which case the full base maximum is used.
                cppTaxCreditBase = CalculateBaseAmountForFederalTaxCreditsByWage(
                    P_AnnualNumberPayPeriods,
                    cppWages,
                    ytdCPPWages,
                    payrollTax.EmployeeQPPMaxWage,
                    payrollTax.Canada_Pension_Plan_Base_Contribution(C_CanadaPensionPlanContribution, province),
                    payrollTax.BaseContributionQPPTMaxAmount,
                    false);

                // EI base follows the same wage-cap rule, using the Quebec EI wage and premium
                // maximums.
                eiTaxCreditBase = CalculateBaseAmountForFederalTaxCreditsByWage(
                    P_AnnualNumberPayPeriods,
                    eiWages,
                    ytdEIWages,
                    payrollTax.EmployeeQuebecEIMaxWage,
                    EI_EmploymentInsurancePremium,
                    payrollTax.EmployeeQuebecEIMaxDollars,
                    false);

                // The PPIP base tests year-to-date plus current premium against the employee's
                // dollar maximum passed in. It is capped by the PayrollTaxes_Canada PPIP maximum.
                ppipTaxCreditBase = CalculateBaseAmountForFederalTaxCreditsByDollars(
                    P_AnnualNumberPayPeriods,
                    K2Q3_ProvincialParentalInsurancePlanPremium,
                    ytdPPIPPremiums,
                    employeePPIPMaxDolllars,
                    payrollTax.EmployeePPIPMaxDollars);
            }
            else
            {
                // Non-Quebec pension base, with the same rule as above but the CPP wage and base
                // maximums.
                cppTaxCreditBase = CalculateBaseAmountForFederalTaxCreditsByWage(
                    P_AnnualNumberPayPeriods,
                    cppWages,
                    ytdCPPWages,
                    payrollTax.EmployeeCPPMaxWage,
                    payrollTax.Canada_Pension_Plan_Base_Contribution(C_CanadaPensionPlanContribution, province),
                    payrollTax.BaseContributionCPPTMaxAmount,
                    false);

                eiTaxCreditBase = CalculateBaseAmountForFederalTaxCreditsByWage(
                    P_AnnualNumberPayPeriods,
                    eiWages,
                    ytdEIWages,
                    payrollTax.EmployeeEIMaxWage,
                    EI_EmploymentInsurancePremium,
                    payrollTax.EmployeeEIMaxDollars,
                    false);
            }
            payrollTax = null;

            // T3 - Annual Basic Federal Tax
            decimal T3_AnnualBasicFederalTax = T3_Annual_Basic_Federal_Tax(
                A_AnnualTaxableIncome, C_CanadaPensionPlanContribution, EI_EmploymentInsurancePremium,
                K3_OtherFederalTaxCredits, P_AnnualNumberPayPeriods, td1_FederalClaimCode,
                cppTaxCreditBase, eiTaxCreditBase, ppipTaxCreditBase, province);

            // T1 - Annual Federal Tax Deduction
            federalTax = T1_Annual_Federal_Tax_Deduction(T3_AnnualBasicFederalTax,
                LCF_LabourSponsoredFunds_FederallyRegistered, LCF_LabourSponsoredFunds_ProvinciallyRegistered, province);

            // Only a positive annual amount is divided and rounded. P must be positive here
            // because decimal division by zero throws. Example: annual T1 of 2600 over 26 periods
            // gives 100.00.
            if (federalTax > 0)
            {
                // S - Annual Federal Surtax is always 0
                federalTax = RoundNumber(federalTax / P_AnnualNumberPayPeriods, 2);
            }
            else
            {
                federalTax = 0;
            }

            // Add the additional federal tax amount (if any) from the LTx2 record to the computed federal tax amount as per the 2023 spec
            // L - Annual Additional Tax
            federalTax = federalTax + L_AdditionalTax;

            // Provincial calculation
            if (IsCanadianProvince(province))
            {
                decimal T4_AnnualBasicProvincialTax;

                // Quebec replaces A with its own annual income before T4, so the federal figures
                // above keep the original A.
                if (province == "QC")
                {
                    // Pension contributions plus the CIP purchase times the deduction rate,
                    // rounded to cents, form the Quebec pension deduction.
                    decimal quebecPensionPlanContribution = F_PensionPlanContributions + RoundNumber(Quebec_CooperativeInvestmentPlanDeductionRate * F_Quebec_CIPPurchase, 2);
                    // Despite the name, this holds the per-pay employment income deduction, min(6%
                    // of gross, 1450 / P), rounded to cents.
                    decimal quebecEmploymentInsurancePremium = RoundNumber(Math.Min(Quebec_EmploymentIncomeDeductionFactor * I_GrossPay, Quebec_EmploymentIncomeDeductionLimit / P_AnnualNumberPayPeriods), 2);

                    // Annualizes gross less the two deductions, then subtracts J once. F1, F2,
                    // union dues and HD are not taken off in this formula, and T2 below also
                    // receives this Quebec income.
                    A_AnnualTaxableIncome = P_AnnualNumberPayPeriods * (I_GrossPay - quebecPensionPlanContribution - quebecEmploymentInsurancePremium) - J_Quebec_SpecialDeductions;
                }

                // T4 - Annual Basic Provincial Tax
                T4_AnnualBasicProvincialTax = T4_Annual_Basic_Provincial_Tax(
                    A_AnnualTaxableIncome, C_CanadaPensionPlanContribution, EI_EmploymentInsurancePremium, K3P_OtherProvincialTaxCredits,
                    P_AnnualNumberPayPeriods, td1_ProvincialClaimCode, E_Quebec_PersonalTaxCredits,
                    K1_Quebec_SpecialCredits, Q_Quebec_FTQPurchase, Q1_Quebec_FondactionPurchase, ytdQuebecFtqPurchases, ytdQuebecFondactionPurchases,
                    cppTaxCreditBase, eiTaxCreditBase, province, HD_PrescribedZoneDeduction);

                // T2 - Annual Provincial Tax Deduction
                provincialTax = T2_Annual_Provincial_Tax_Deduction(A_AnnualTaxableIncome,
                    T4_AnnualBasicProvincialTax, LCF_LabourSponsoredFunds_FederallyRegistered + LCF_LabourSponsoredFunds_ProvinciallyRegistered, disabledDependents, province);

                // P - Annual Provincial Surtax is always 0 at this time
                if (provincialTax > 0)
                {
                    // Same positive-only division as the federal amount. The Quebec additional tax
                    // is then added for every listed province, not only Quebec.
                    provincialTax = RoundNumber(provincialTax / P_AnnualNumberPayPeriods, 2);
                }
                else
                {
                    provincialTax = 0;
                }
                // Add the additional provincial tax amount (if any) from the LTx3 record to the computed provincial tax amount as per the 2023 spec
                provincialTax = provincialTax + L_Quebec_AdditionalTax;

            }
        }

        /// <summary>
        /// Computes withholding on a bonus as annual tax on income including the current bonus
        /// minus annual tax without it. Both passes share credit bases built with isBonusCheck
        /// true, so contributions count at this check's amount instead of being multiplied by the
        /// pay periods. If income with the bonus is 5000 or less, a flat rate on the net bonus
        /// replaces everything. Results are not divided by pay periods, because the difference
        /// itself is this check's withholding.
        /// </summary>
        internal static void CalculateFederalAndProvincialIncomeTaxesOnBonus(
            int P_AnnualNumberPayPeriods,
            decimal I_GrossPay,
            decimal F_F2_F5A_U1_TaxDeductions,
            decimal HD_PrescribedZoneDeduction,
            decimal LCF_LabourSponsoredFunds_FederallyRegistered,
            decimal LCF_LabourSponsoredFunds_ProvinciallyRegistered,
            decimal F1_OtherDeductions,

            decimal B_GrossForCurrentBonus,
            decimal F3_F5B_TaxDeductionsForCurrentBonus,
            decimal B1_GrossForAllPreviousBonuses,
            decimal F4_F5Bytd_TaxDeductionsForAllPreviousBonuses,

            decimal C_CanadaPensionPlanContribution,
            decimal C2_SecondCanadaPensionPlanContribution,
            decimal EI_EmploymentInsurancePremium,
            decimal K2Q3_ProvincialParentalInsurancePlanPremium,

            decimal K3_OtherFederalTaxCredits,
            decimal K3P_OtherProvincialTaxCredits,

            int td1_FederalClaimCode,
            int td1_ProvincialClaimCode,
            int disabledDependents,

            decimal F_Quebec_PensionPlanContributionsForCurrentBonus,
            decimal F_Quebec_CIPPurchaseForCurrentBonus,
            decimal F_Quebec_PensionPlanContributionsForAllPreviousBonuses,
            decimal F_Quebec_CIPPurchaseForAllPreviousBonuses,
            decimal F_Quebec_PensionPlanContributionsForLastRegularPay,
            decimal F_Quebec_CIPPurchaseForLastRegularPay,
            decimal J_Quebec_SpecialDeductions,

            decimal cppWages,
            decimal eiWages,
            decimal ytdGrossWages,       // not used
            decimal ytdCPPWages,
            decimal ytdEIWages,
            decimal ytdPPIPPremiums,
            decimal employeePPIPMaxDolllars,

            string province,

            out decimal federalTax,
            out decimal provincialTax
        )
        {
            //  Last Regular Check Result
            decimal regCheckCPPBase = 0;
            decimal regCheckEITaxBase = 0;
            decimal regCheckPPIPTaxBase = 0;
            decimal A_AnnualTaxableIncome;
            decimal T3_AnnualBasicFederalTax;
            decimal T1_AnnualFederalTaxDeductionForLastRegularPay;
            bool includeCurrentBonus = false;

            //  Result with Bonus
            decimal A_AnnualTaxableIncomeOnBonus;
            decimal T3_AnnualBasicFederalTaxOnBonus;
            decimal T1_AnnualFederalTaxDeductionOnBonus;
            // Starting both provincial amounts at zero means any province skipped by the branches
            // below contributes zero to the final difference.
            decimal TX_AnnualBasicProvincialTaxOnBonus = 0;
            decimal T2_AnnualProvincialTaxDeductionOnBonus = 0;

            // Credit bases are built once and reused for both the with-bonus and without-bonus
            // passes, so the difference reflects income alone.
            PayrollTaxes_Canada payrollTax = new PayrollTaxes_Canada();
            if (province == "QC")
            {
                // The trailing true sets the annualizing factor to one inside the helper. Unless
                // the year-to-date cap is reached, the base is just this check's base
                // contribution.
                regCheckCPPBase = CalculateBaseAmountForFederalTaxCreditsByWage(
                    P_AnnualNumberPayPeriods,
                    cppWages,
                    ytdCPPWages,
                    payrollTax.EmployeeQPPMaxWage,
                    payrollTax.Canada_Pension_Plan_Base_Contribution(C_CanadaPensionPlanContribution, province),
                    payrollTax.BaseContributionQPPTMaxAmount,
                    true);

                regCheckEITaxBase = CalculateBaseAmountForFederalTaxCreditsByWage(
                    P_AnnualNumberPayPeriods,
                    eiWages,
                    ytdEIWages,
                    payrollTax.EmployeeQuebecEIMaxWage,
                    EI_EmploymentInsurancePremium,
                    payrollTax.EmployeeQuebecEIMaxDollars,
                    true);

                regCheckPPIPTaxBase = CalculateBaseAmountForFederalTaxCreditsByDollars(
                    P_AnnualNumberPayPeriods,
                    K2Q3_ProvincialParentalInsurancePlanPremium,
                    ytdPPIPPremiums,
                    employeePPIPMaxDolllars,
                    payrollTax.EmployeePPIPMaxDollars);
            }
            else
            {
                regCheckCPPBase = CalculateBaseAmountForFederalTaxCreditsByWage(
                    P_AnnualNumberPayPeriods,
                    cppWages,
                    ytdCPPWages,
                    payrollTax.EmployeeCPPMaxWage,
                    payrollTax.Canada_Pension_Plan_Base_Contribution(C_CanadaPensionPlanContribution, province),
                    payrollTax.BaseContributionCPPTMaxAmount,
                    true);

                regCheckEITaxBase = CalculateBaseAmountForFederalTaxCreditsByWage(
                    P_AnnualNumberPayPeriods,
                    eiWages,
                    ytdEIWages,
                    payrollTax.EmployeeEIMaxWage,
                    EI_EmploymentInsurancePremium,
                    payrollTax.EmployeeEIMaxDollars,
                    true);
            }
            payrollTax = null;

            // Passed as includeCurrentBonus, so this first income includes the current bonus net
            // of F3, F5B and C2.
            bool isBonusTax = true;

            A_AnnualTaxableIncome = A_Annual_Taxable_Income_For_Bonus_Calculation(
                    P_AnnualNumberPayPeriods, I_GrossPay, F_F2_F5A_U1_TaxDeductions, HD_PrescribedZoneDeduction, F1_OtherDeductions,
                    isBonusTax, B_GrossForCurrentBonus, F3_F5B_TaxDeductionsForCurrentBonus + C2_SecondCanadaPensionPlanContribution,
                    B1_GrossForAllPreviousBonuses, F4_F5Bytd_TaxDeductionsForAllPreviousBonuses);

            // Low-income short cut: when A with the bonus is at or below 5000, federal tax is 10%
            // (Quebec) or 15% of the bonus less its deductions, and provincial tax is zero.
            // Example: a 2000 bonus with 100 deductions outside Quebec gives 0.15 × 1900 = 285.00.
            if (A_AnnualTaxableIncome <= 5000)
            {
                if (province == "QC")
                {
                    federalTax = RoundNumber(0.10M * (B_GrossForCurrentBonus - F3_F5B_TaxDeductionsForCurrentBonus), 2);
                }
                else
                {
                    federalTax = RoundNumber(0.15M * (B_GrossForCurrentBonus - F3_F5B_TaxDeductionsForCurrentBonus), 2);
                }
                provincialTax = 0;

                return;
            }

            // Annual basic federal tax on income including the current bonus, using the shared
            // credit bases.
            T3_AnnualBasicFederalTax = T3_Annual_Basic_Federal_Tax(
                A_AnnualTaxableIncome, C_CanadaPensionPlanContribution, EI_EmploymentInsurancePremium,
                K3_OtherFederalTaxCredits, P_AnnualNumberPayPeriods, td1_FederalClaimCode, regCheckCPPBase,
                regCheckEITaxBase, regCheckPPIPTaxBase, province);

            // Despite the ...LastRegularPay name, this holds the annual federal tax with the
            // current bonus included; it is rounded and floored at zero next.
            T1_AnnualFederalTaxDeductionForLastRegularPay = T1_Annual_Federal_Tax_Deduction(T3_AnnualBasicFederalTax,
                LCF_LabourSponsoredFunds_FederallyRegistered, LCF_LabourSponsoredFunds_ProvinciallyRegistered, province);
            T1_AnnualFederalTaxDeductionForLastRegularPay = Math.Max(RoundNumber(T1_AnnualFederalTaxDeductionForLastRegularPay, 2), decimal.Zero);

            // Provincial tax with the bonus is computed only for listed codes; otherwise TX stays
            // zero.
            if (IsCanadianProvince(province))
            {
                if (province == "QC")
                {
                    // Regular pay is annualized by the pay periods and the bonus is added once.
                    // Example: 26 × 700 + 500 = 18700 is at most 18952, so tax is 500 × 7% = 35.
                    if ((P_AnnualNumberPayPeriods * I_GrossPay + B_GrossForCurrentBonus <= Quebec_BonusCalculationThreshhold))
                    {
                        TX_AnnualBasicProvincialTaxOnBonus = B_GrossForCurrentBonus * Quebec_BonusTaxRateUnderThreshhold;
                    }
                    else
                    {
                        // In this bonus path, CIP purchases are weighted by 1.25 when added to
                        // pension contributions, separately for the last regular pay, the current
                        // bonus and all previous bonuses.
                        decimal quebecPensionPlanContributionForLastRegularPay = F_Quebec_PensionPlanContributionsForLastRegularPay + RoundNumber(1.25M * F_Quebec_CIPPurchaseForLastRegularPay, 2);
                        decimal quebecPensionPlanContributionForCurrentBonus = F_Quebec_PensionPlanContributionsForCurrentBonus + RoundNumber(1.25M * F_Quebec_CIPPurchaseForCurrentBonus, 2);
                        decimal quebecPensionPlanContributionForAllPreviousBonuses = F_Quebec_PensionPlanContributionsForAllPreviousBonuses + RoundNumber(1.25M * F_Quebec_CIPPurchaseForAllPreviousBonuses, 2);
                        decimal quebecEmploymentInsurancePremium = RoundNumber(Math.Min(Quebec_EmploymentIncomeDeductionFactor * I_GrossPay, Quebec_EmploymentIncomeDeductionLimit / P_AnnualNumberPayPeriods), 2);

                        // Rebuilds Quebec annual income from annualized regular pay plus previous
                        // and current bonuses, each net of its pension deduction, less J. This
                        // overwrites the earlier A, which is not read again.
                        A_AnnualTaxableIncome = P_AnnualNumberPayPeriods * (I_GrossPay - quebecPensionPlanContributionForLastRegularPay - quebecEmploymentInsurancePremium) + B1_GrossForAllPreviousBonuses
                            - quebecPensionPlanContributionForAllPreviousBonuses + B_GrossForCurrentBonus - quebecPensionPlanContributionForCurrentBonus - J_Quebec_SpecialDeductions;

                        // Quebec tax on the bonus is the marginal rate at that income times the
                        // net bonus, with no credits. Example: income 60000 falls in the 19%
                        // bracket, so a 1000 net bonus gives 190.
                        decimal provincial_TaxRate = V_Provincial_Tax_Rate(province, A_AnnualTaxableIncome);

                        TX_AnnualBasicProvincialTaxOnBonus = provincial_TaxRate * (B_GrossForCurrentBonus - quebecPensionPlanContributionForCurrentBonus);
                    }
                }
                else
                {
                    // Other provinces run the full T4 and T2 chain on the with-bonus income, with
                    // the six Quebec-only arguments set to zero. The value stored in TX is
                    // therefore already a T2 amount after surtax, reductions and LCP.
                    decimal T4_AnnualBasicProvincialTaxOnBonus = T4_Annual_Basic_Provincial_Tax(
                    A_AnnualTaxableIncome, C_CanadaPensionPlanContribution, EI_EmploymentInsurancePremium, //E = 0
                    K3P_OtherProvincialTaxCredits, P_AnnualNumberPayPeriods, td1_ProvincialClaimCode, 0, 0, 0, 0, 0, 0,
                    regCheckCPPBase, regCheckEITaxBase, province, HD_PrescribedZoneDeduction);

                    TX_AnnualBasicProvincialTaxOnBonus = T2_Annual_Provincial_Tax_Deduction(A_AnnualTaxableIncome,
                        T4_AnnualBasicProvincialTaxOnBonus, LCF_LabourSponsoredFunds_FederallyRegistered + LCF_LabourSponsoredFunds_ProvinciallyRegistered, disabledDependents, province);
                }

                // Rounded and floored at zero for every listed province, Quebec included.
                TX_AnnualBasicProvincialTaxOnBonus = Math.Max(RoundNumber(TX_AnnualBasicProvincialTaxOnBonus, 2), decimal.Zero);
            }

            // The second pass leaves out the current bonus but keeps previous bonuses, giving the
            // baseline to subtract.
            includeCurrentBonus = false;

            A_AnnualTaxableIncomeOnBonus = A_Annual_Taxable_Income_For_Bonus_Calculation(
                                                P_AnnualNumberPayPeriods, I_GrossPay, F_F2_F5A_U1_TaxDeductions,
                                                HD_PrescribedZoneDeduction, F1_OtherDeductions, includeCurrentBonus,
                                                B_GrossForCurrentBonus, F3_F5B_TaxDeductionsForCurrentBonus + C2_SecondCanadaPensionPlanContribution,
                                                B1_GrossForAllPreviousBonuses, F4_F5Bytd_TaxDeductionsForAllPreviousBonuses);

            // Annual federal tax without the current bonus, built from the same claim code,
            // credits and bases as the first pass.
            T3_AnnualBasicFederalTaxOnBonus = T3_Annual_Basic_Federal_Tax(
                A_AnnualTaxableIncomeOnBonus, C_CanadaPensionPlanContribution, EI_EmploymentInsurancePremium,
                K3_OtherFederalTaxCredits, P_AnnualNumberPayPeriods, td1_FederalClaimCode, regCheckCPPBase,
                regCheckEITaxBase, regCheckPPIPTaxBase, province);

            T1_AnnualFederalTaxDeductionOnBonus = T1_Annual_Federal_Tax_Deduction(T3_AnnualBasicFederalTaxOnBonus,
                                                    LCF_LabourSponsoredFunds_FederallyRegistered, LCF_LabourSponsoredFunds_ProvinciallyRegistered, province);
            T1_AnnualFederalTaxDeductionOnBonus = Math.Max(RoundNumber(T1_AnnualFederalTaxDeductionOnBonus, 2), decimal.Zero);

            // Quebec gets no baseline provincial amount, so its provincial withholding is the
            // whole TX computed above rather than a difference.
            if (province != "QC")
            {
                decimal T4_AnnualBasicProvincialTaxOnBonus = T4_Annual_Basic_Provincial_Tax(
                                            A_AnnualTaxableIncomeOnBonus, C_CanadaPensionPlanContribution, EI_EmploymentInsurancePremium, K3P_OtherProvincialTaxCredits,
                                            P_AnnualNumberPayPeriods, td1_ProvincialClaimCode, 0, 0, 0, 0, 0, 0, regCheckCPPBase, regCheckEITaxBase, province, HD_PrescribedZoneDeduction);

                T2_AnnualProvincialTaxDeductionOnBonus = T2_Annual_Provincial_Tax_Deduction(A_AnnualTaxableIncomeOnBonus,
                                                                                    T4_AnnualBasicProvincialTaxOnBonus, LCF_LabourSponsoredFunds_FederallyRegistered + LCF_LabourSponsoredFunds_ProvinciallyRegistered, disabledDependents, province);

                // Floored at zero so a negative baseline cannot inflate the provincial difference
                // below.
                T2_AnnualProvincialTaxDeductionOnBonus = Math.Max(RoundNumber(T2_AnnualProvincialTaxDeductionOnBonus, 2), decimal.Zero);
            }

            // tax amount on bonus check should be tax deducted for regular check with bonus - tax deducted for regular check without bonus
            federalTax = RoundNumber(T1_AnnualFederalTaxDeductionForLastRegularPay - T1_AnnualFederalTaxDeductionOnBonus, 2);

            // Example: annual provincial tax of 5200 with the bonus and 4900 without gives 300.00
            // on this check. Neither output is floored, so a negative difference is returned as
            // is.
            provincialTax = RoundNumber(TX_AnnualBasicProvincialTaxOnBonus - T2_AnnualProvincialTaxDeductionOnBonus, 2);
        }
        #endregion

        #region Federal_ProvincialCalculation
        /// <summary>
        /// Annual taxable income for a regular pay. Per-pay deductions F, F2, F5 and U1 come off
        /// gross before multiplying by the pay periods, while HD and F1 are taken as annual amounts
        /// and subtracted once. Example: 26 periods, gross 2000 and F of 100 give 49400. The result
        /// may be negative, and the caller handles that case.
        /// </summary>
        private static decimal A_Annual_Taxable_Income
            (
                int P_AnnualNumberPayPeriods,
                decimal I_GrossPay,
                decimal F_PensionPlanContributions,
                decimal F1_OtherDeductions,
                decimal F2_AlimonyPayments,
                decimal F5_CanadaPensionPlanAdditionalContributions,
                decimal U1_UnionDues,
                decimal HD_PrescribedZoneDeduction,
                decimal L_AdditionalTax
            )
        {
            decimal A_AnnualTaxableIncome = P_AnnualNumberPayPeriods * (I_GrossPay - F_PensionPlanContributions - F2_AlimonyPayments - F5_CanadaPensionPlanAdditionalContributions - U1_UnionDues)
                                          - HD_PrescribedZoneDeduction - F1_OtherDeductions;

            return RoundNumber(A_AnnualTaxableIncome, 2);
        }

        /// <summary>
        /// Sums three parts: the annualized last regular pay net of its deductions, HD and F1; the
        /// current bonus net of F3, only when includeCurrentBonus is set; and all previous bonuses
        /// net of F4. Each part is floored at zero separately, so a negative regular part cannot
        /// cancel bonus income. Example: 26 × (2000 − 100) = 49400, plus a 5000 bonus with 500
        /// deductions, gives 53900 with the bonus and 49400 without.
        /// </summary>
        private static decimal A_Annual_Taxable_Income_For_Bonus_Calculation
            (
                int P_AnnualNumberPayPeriods,
                decimal I_GrossPayOnRegularRecord,
                decimal F_F2_F5A_U1_TaxDeductionsForLastRegularPay,
                decimal HD_PrescribedZoneDeduction,
                decimal F1_OtherDeductions,

                bool includeCurrentBonus,
                decimal B_GrossForCurrentBonus,
                decimal F3_F5B_TaxDeductionsForCurrentBonus,
                decimal B1_GrossForAllPreviousBonuses,
                decimal F4_F5Bytd_TaxDeductionsForAllPreviousBonuses
            )
        {
            decimal A_AnnualTaxableIncome = 0;
            decimal taxableIncomeLastRegularPay = 0;
            decimal taxableIncomeCurrentBonus = 0;
            decimal taxableIncomePreviousBonuses = 0;

            taxableIncomeLastRegularPay = Math.Max(
                P_AnnualNumberPayPeriods * (I_GrossPayOnRegularRecord - F_F2_F5A_U1_TaxDeductionsForLastRegularPay)
                - HD_PrescribedZoneDeduction - F1_OtherDeductions, decimal.Zero);

            // Only the regular part is rounded; the bonus parts keep the precision they arrive
            // with.
            taxableIncomeLastRegularPay = RoundNumber(taxableIncomeLastRegularPay, 2);

            if (includeCurrentBonus)
            {
                taxableIncomeCurrentBonus = Math.Max(B_GrossForCurrentBonus - F3_F5B_TaxDeductionsForCurrentBonus, decimal.Zero);
            }

            taxableIncomePreviousBonuses = Math.Max(B1_GrossForAllPreviousBonuses - F4_F5Bytd_TaxDeductionsForAllPreviousBonuses, decimal.Zero);

            A_AnnualTaxableIncome = taxableIncomeLastRegularPay + taxableIncomeCurrentBonus + taxableIncomePreviousBonuses;

            return A_AnnualTaxableIncome;
        }

        // Step 2 Factor K - Federal Rate Reduction
        private static decimal K_Federal_Rate_Adjustment(decimal A_AnnualTaxableIncome)
        {
            decimal K = 0;

            // Same first-bound-at-least-income lookup as R_Federal_Tax_Rate, so R and K always
            // come from the same bracket. Example: income 120000 gives index 2 and K = 10241. An
            // income above int.MaxValue matches no bound and leaves K at 0.
            for (int x = 0; x < Federal_BracketThresholds.Count; x++)
            {
                if (A_AnnualTaxableIncome <= Federal_BracketThresholds[x])
                {
                    K = Federal_BracketKs[x];
                    break;
                }
            }

            return K;
        }

        // Step 2 Factor KP - Provincial Rate Adjustment
        private static decimal KP_Provincial_Rate_Adjustment(string province, decimal A_AnnualTaxableIncome)
        {
            decimal KP = 0;
            List<int> bracketThresholds = new List<int>();
            List<int> bracketKs = new List<int>();

            // Any code not in the switch leaves both lists empty, so the loop below does nothing
            // and KP is 0.
            switch (province)
            {
                case "AB":
                    bracketThresholds = Alberta_BracketThresholds;
                    bracketKs = Alberta_BracketKPs;
                    break;
                case "BC":
                    bracketThresholds = BritishColumbia_BracketThresholds;
                    bracketKs = BritishColumbia_BracketKPs;
                    break;
                case "MB":
                    bracketThresholds = Manitoba_BracketThresholds;
                    bracketKs = Manitoba_BracketKPs;
                    break;
                case "NB":
                    bracketThresholds = NewBrunswick_BracketThresholds;
                    bracketKs = NewBrunswick_BracketKPs;
                    break;
                case "NL":
                    bracketThresholds = NewfoundlandLabrador_BracketThresholds;
                    bracketKs = NewfoundlandLabrador_BracketKPs;
                    break;
                case "NS":
                    bracketThresholds = NovaScotia_BracketThresholds;
                    bracketKs = NovaScotia_BracketKPs;
                    break;
                case "NT":
                    bracketThresholds = NorthwestTerritories_BracketThresholds;
                    bracketKs = NorthwestTerritories_BracketKPs;
                    break;
                case "NU":
                    bracketThresholds = Nunavut_BracketThresholds;
                    bracketKs = Nunavut_BracketKPs;
                    break;
                case "ON":
                    bracketThresholds = Ontario_BracketThresholds;
                    bracketKs = Ontario_BracketKPs;
                    break;
                case "PE":
                    bracketThresholds = PrinceEdwardIsland_BracketThresholds;
                    bracketKs = PrinceEdwardIsland_BracketKPs;
                    break;
                case "QC":
                    bracketThresholds = Quebec_BracketThresholds;
                    bracketKs = Quebec_BracketKPs;
                    break;
                case "SK":
                    bracketThresholds = Saskatchewan_BracketThresholds;
                    bracketKs = Saskatchewan_BracketKPs;
                    break;
                case "YT":
                    bracketThresholds = Yukon_BracketThresholds;
                    bracketKs = Yukon_BracketKPs;
                    break;
            }
            for (int x = 0; x < bracketThresholds.Count; x++)
            {
                if (A_AnnualTaxableIncome <= bracketThresholds[x])
                {
                    KP = bracketKs[x];
                    break;
                }
            }
            return KP;
        }

        // Step 3 Factor K1P - Provincial Personal Tax Credit
        private static decimal K1P_Provincial_Personal_Tax_Credit(string province, int provincial_TD1_ClaimCode, decimal A_AnnualTaxableIncome, decimal HD_PrescribedZoneDeduction)
        {
            decimal K1P = 0;

            // Manitoba and Yukon compute their own basic personal amount. Quebec is absent from
            // the switch below and would get 0, but T4 never calls this for Quebec.
            if (province == "MB")
            {
                K1P = Calculate_Manitoba_BPA(provincial_TD1_ClaimCode, A_AnnualTaxableIncome, HD_PrescribedZoneDeduction);
            }
            
            else if (province == "YT")
            {
                K1P = Calculate_Yukon_BPA(provincial_TD1_ClaimCode, A_AnnualTaxableIncome);
            }

            else
            {
                List<decimal> claimCodes = new List<decimal>();
                List<decimal> bracketRates = new List<decimal>();

                switch (province)
                {
                    case "AB":
                        claimCodes = Alberta_ClaimCode_TCPs;
                        bracketRates = Alberta_BracketRates;
                        break;
                    case "BC":
                        claimCodes = BritishColumbia_ClaimCode_TCPs;
                        bracketRates = BritishColumbia_BracketRates;
                        break;
                    case "NB":
                        claimCodes = NewBrunswick_ClaimCode_TCPs;
                        bracketRates = NewBrunswick_BracketRates;
                        break;
                    case "NL":
                        claimCodes = NewfoundlandLabrador_ClaimCode_TCPs;
                        bracketRates = NewfoundlandLabrador_BracketRates;
                        break;
                    case "NS":
                        claimCodes = NovaScotia_ClaimCode_TCPs;
                        bracketRates = NovaScotia_BracketRates;
                        break;
                    case "NT":
                        claimCodes = NorthwestTerritories_ClaimCode_TCPs;
                        bracketRates = NorthwestTerritories_BracketRates;
                        break;
                    case "NU":
                        claimCodes = Nunavut_ClaimCode_TCPs;
                        bracketRates = Nunavut_BracketRates;
                        break;
                    case "ON":
                        claimCodes = Ontario_ClaimCode_TCPs;
                        bracketRates = Ontario_BracketRates;
                        break;
                    case "PE":
                        claimCodes = PrinceEdwardIsland_ClaimCode_TCPs;
                        bracketRates = PrinceEdwardIsland_BracketRates;
                        break;
                    case "SK":
                        claimCodes = Saskatchewan_ClaimCode_TCPs;
                        bracketRates = Saskatchewan_BracketRates;
                        break;
                }

                // Requires a positive code inside the table; codes 0 and 11 or more give zero
                // credit. Example: Ontario code 1 gives 0.0505 × 12989 = 655.9445, rounded to
                // 655.94.
                if (bracketRates.Count > 0 && provincial_TD1_ClaimCode > 0 && provincial_TD1_ClaimCode < claimCodes.Count)
                {
                    K1P = bracketRates[0] * claimCodes[provincial_TD1_ClaimCode];
                }
            }
            return RoundNumber(K1P, 2);
        }

        // Step 4 Factor K2 - Federal CPP Contributions And EI Premiums Tax Credits
        private static decimal K2_Federal_CPPContributions_And_EIPremiums_Tax_Credits(decimal cppTaxCreditBase, decimal eiTaxCreditBase, decimal ppipTaxCreditBase, string province)
        {
            decimal K2 = 0;

            // Each component is rounded to cents at the federal 14% rate before summing, so the
            // total can differ by a cent from rounding the sum. Example: bases of 3000 CPP and
            // 1000 EI give 420.00 + 140.00 = 560.00.
            if (province == "QC")
            {
                K2 = RoundNumber(Federal_BracketRates[0] * cppTaxCreditBase, 2)
                   + RoundNumber(Federal_BracketRates[0] * eiTaxCreditBase, 2)
                   + RoundNumber(Federal_BracketRates[0] * ppipTaxCreditBase, 2);
            }
            else
            {
                K2 = RoundNumber(Federal_BracketRates[0] * cppTaxCreditBase, 2)
                   + RoundNumber(Federal_BracketRates[0] * eiTaxCreditBase, 2);
            }

            return K2;
        }

        // Step 4 Factor K2P - Provincial CPP Contributions And EI Premiums Tax Credits
        private static decimal K2P_Provincial_CPPContributions_And_EIPremiums_Tax_Credits(string province, decimal cppTaxCreditBase, decimal eiTaxCreditBase)
        {
            decimal K2P = 0;
            List<decimal> bracketRates = new List<decimal>();

            // Quebec is absent, so K2P would be 0 for it, and T4 does not call this for Quebec.
            // Any other unlisted code also gives 0.
            switch (province)
            {
                case "AB":
                    bracketRates = Alberta_BracketRates;
                    break;
                case "BC":
                    bracketRates = BritishColumbia_BracketRates;
                    break;
                case "MB":
                    bracketRates = Manitoba_BracketRates;
                    break;
                case "NB":
                    bracketRates = NewBrunswick_BracketRates;
                    break;
                case "NL":
                    bracketRates = NewfoundlandLabrador_BracketRates;
                    break;
                case "NS":
                    bracketRates = NovaScotia_BracketRates;
                    break;
                case "NT":
                    bracketRates = NorthwestTerritories_BracketRates;
                    break;
                case "NU":
                    bracketRates = Nunavut_BracketRates;
                    break;
                case "ON":
                    bracketRates = Ontario_BracketRates;
                    break;
                case "PE":
                    bracketRates = PrinceEdwardIsland_BracketRates;
                    break;
                case "SK":
                    bracketRates = Saskatchewan_BracketRates;
                    break;
                case "YT":
                    bracketRates = Yukon_BracketRates;
                    break;
            }

            if (bracketRates.Count > 0)
            {
                // Unlike K2, the two products are summed and then rounded once at the end.
                K2P = bracketRates[0] * cppTaxCreditBase
                    + bracketRates[0] * eiTaxCreditBase;
            }

            return RoundNumber(K2P, 2);
        }

        // Step 4 Factor K4 - Employment Credit
        private static decimal K4_Employment_Credit(decimal A_AnnualTaxableIncome)
        {
            // The credit base is the lesser of income and 1501, so K4 peaks at 0.14 × 1501 =
            // 210.14 once income reaches 1501.
            decimal A4_AnnualCredit = Math.Min(A_AnnualTaxableIncome, Federal_CEA);
            decimal K4 = Federal_BracketRates[0] * A4_AnnualCredit;

            return RoundNumber(K4, 2);
        }

        // Step 4 Factor K4P - Employment Credit
        private static decimal K4P_Employment_Credit(string province, decimal A_AnnualTaxableIncome)
        {
            decimal A4_AnnualCredit = 0;
            decimal K4P = 0;

            // Only Yukon has a provincial employment credit. The product is not rounded here; T4
            // rounds its total.
            if (province == "YT")
            {
                A4_AnnualCredit = Math.Min(A_AnnualTaxableIncome, Yukon_CEA);
                K4P = Yukon_BracketRates[0] * A4_AnnualCredit;
            }
            return K4P;
        }

        // Step 5 Factor K5P - Supplemental nonrefundable Credit
        private static decimal K5P_Supplemental_Nonrefundable_Credit(string province, decimal K1P, decimal K2P, decimal A_AnnualTaxableIncome)
        {
            decimal K5P = 0;

            if (province == "AB")
            {
                // Alberta supplemental credit: a quarter of the amount by which K1P + K2P exceed
                // 8% of income, never below zero. Example: K1P 1821.52, K2P 300 and income 20000
                // give (2121.52 − 1600) × 0.25 = 130.38, left unrounded.
                K5P = Math.Max((K1P + K2P - A_AnnualTaxableIncome * Alberta_BracketRates[0]) * 0.25M, decimal.Zero);
                return K5P;
            }

            return K5P;
        }

        // Step 6 Factor LCF - Federal Labour Sponsored Funds Credit
        private static decimal LCF_Federal_Labour_Sponsored_Funds_Credit(decimal LCF_LabourSponsoredFunds_FederallyRegistered, decimal LCF_LabourSponsoredFunds_ProvinciallyRegistered)
        {
            // The federal part evaluates to zero with these constants. The provincial part is 15%
            // capped at 750, so a 4000 purchase gives 600.
            decimal LCF = Math.Min(FederallyRegistered_LcfRate * LCF_LabourSponsoredFunds_FederallyRegistered, FederallyRegistered_LcfAmount);
            LCF += Math.Min(ProvinciallyRegistered_LcfRate * LCF_LabourSponsoredFunds_ProvinciallyRegistered, ProvinciallyRegistered_LcfAmount);

            return RoundNumber(LCF, 2);
        }

        //Step7 Q1 Factor LCP - Provincial Labour Sponsored Funds Credit
        private static decimal LCP_Provincial_Labour_Sponsored_Funds_Credit(string province, decimal LCF_LabourSponsoredFunds)
        {
            decimal LCP_rate = 0;
            decimal LCP_amount = 0;

            // Only MB, NB, NS and SK have a provincial labour fund credit; every other code keeps
            // rate and cap at zero, so LCP is 0. T2 passes in the sum of the federally and
            // provincially registered purchases.
            switch (province)
            {
                case "MB":
                    LCP_rate = Manitoba_LcpRate;
                    LCP_amount = Manitoba_LcpAmount;
                    break;
                case "NB":
                    LCP_rate = NewBrunswick_LcpRate;
                    LCP_amount = NewBrunswick_LcpAmount;
                    break;
                case "NS":
                    LCP_rate = NovaScotia_LcpRate;
                    LCP_amount = NovaScotia_LcpAmount;
                    break;
                case "SK":
                    LCP_rate = Saskatchewan_LcpRate;
                    LCP_amount = Saskatchewan_LcpAmount;
                    break;
            }
            // Example: a Saskatchewan purchase of 6000 gives 0.175 × 6000 = 1050, capped at 875.
            decimal LCP = Math.Min(LCP_rate * LCF_LabourSponsoredFunds, LCP_amount);

            return RoundNumber(LCP, 2);
        }

        // Step 1 Factor R - Federal Tax Rate
        private static decimal R_Federal_Tax_Rate(decimal A_AnnualTaxableIncome)
        {
            decimal R = 0;

            // Bounds are inclusive: income of exactly 58523 stays at 14%, while 58523.01 moves to
            // 20.5%.
            for (int x = 0; x < Federal_BracketThresholds.Count; x++)
            {
                if (A_AnnualTaxableIncome <= Federal_BracketThresholds[x])
                {
                    R = Federal_BracketRates[x];
                    break;
                }
            }

            return R;
        }

        // Step 8 Factor S - Provincial Tax Reduction
        private static decimal S_Provincial_Tax_Reduction(string province, decimal A_AnnualTaxableIncome, decimal T4_AnnualBasicProvincialTax, decimal V1_ProvincialSurtax, int disabledDependents)
        {
            decimal S = 0;
            
            switch (province)
            {
                case "BC":
                    // Full 575 reduction, but never more than the basic provincial tax T4.
                    if (A_AnnualTaxableIncome <= BritishColumbia_S_BracketThresholds[0])
                    {
                        S = Math.Min(T4_AnnualBasicProvincialTax, BritishColumbia_S2);
                    }
                    else if (A_AnnualTaxableIncome <= BritishColumbia_S_BracketThresholds[1])
                    {
                        // Example: income 30000 gives 575 − 4430 × 0.0356 = 417.292, then the
                        // smaller of that and T4; T2 rounds the result.
                        S = Math.Min(T4_AnnualBasicProvincialTax, BritishColumbia_S2 - (A_AnnualTaxableIncome - BritishColumbia_S_BracketThresholds[0]) * BritishColumbia_S_BracketRates[1] / 100);
                    }
                    break;
                case "ON":
                    // Ontario reduction works on T4 plus the V1 surtax. S is the smaller of that
                    // total and twice (300 + Y) minus that total, floored at zero. Example: with
                    // no dependants and a total of 400, S = min(400, 600 − 400) = 200; a total of
                    // 600 or more gives S = 0.
                    var T4_AnnualBasicProvincialTaxPlusV1ProvincialSurtax = T4_AnnualBasicProvincialTax + V1_ProvincialSurtax;
                    var Y_augmentedAmount = (decimal)(Ontario_YAllowance * disabledDependents);
                    S = Math.Min(T4_AnnualBasicProvincialTaxPlusV1ProvincialSurtax,
                         2 * (Ontario_S2 + Y_augmentedAmount) - T4_AnnualBasicProvincialTaxPlusV1ProvincialSurtax);
                    S = Math.Max(S, decimal.Zero);
                    break;
                default:
                    S = decimal.Zero;
                    break;
            }

            // Final floor; for BC this keeps a reduction from going negative when income is near
            // the upper bound.
            return Math.Max(S, decimal.Zero);
        }

        // Step 9 Factor T1 - Annual Federal Tax Deduction
        private static decimal T1_Annual_Federal_Tax_Deduction(decimal T3_AnnualBasicFederalTax, decimal LCF_LabourSponsoredFunds_FederallyRegistered, decimal LCF_LabourSponsoredFunds_ProvinciallyRegistered, string province)
        {
            decimal T1 = 0;

            // LCF is computed here from both purchase amounts, so callers pass the raw purchases
            // rather than a credit.
            decimal LCF = LCF_Federal_Labour_Sponsored_Funds_Credit(LCF_LabourSponsoredFunds_FederallyRegistered, LCF_LabourSponsoredFunds_ProvinciallyRegistered);

            if (IsCanadianProvince(province))
            {
                if (province == "QC")
                {
                    // Quebec: T3 less LCF, floored at zero, then less the 16.5% abatement of T3
                    // rounded to cents, floored again. Example: T3 10000 and LCF 0 give 10000 −
                    // 1650 = 8350.
                    T1 = Math.Max(Math.Max(T3_AnnualBasicFederalTax - LCF, decimal.Zero) - RoundNumber(Quebec_FederalAbatementRate * T3_AnnualBasicFederalTax, 2), decimal.Zero);
                }
                else
                {
                    T1 = Math.Max(T3_AnnualBasicFederalTax - LCF, decimal.Zero);
                }
            }
            else
            {
                // A code not found in the province list is taxed here with the 48% surtax.
                // Example: T3 of 10000 becomes 14800 before LCF.
                T1 = Math.Max(T3_AnnualBasicFederalTax + OutsideCanada_SurtaxRate * T3_AnnualBasicFederalTax - LCF, decimal.Zero);
            }

            return RoundNumber(T1, 2);
        }

        // Step 10 Factor T2 - Annual Provincial Tax Deduction
        private static decimal T2_Annual_Provincial_Tax_Deduction(decimal A_AnnualTaxableIncome, decimal T4_AnnualBasicProvincialTax, decimal LCF_LabourSponsoredFunds, int disabledDependents, string province)
        {
            decimal T2 = 0;

            // V1 must come before S because the Ontario reduction is based on T4 + V1. V2 depends
            // on income, not on tax.
            decimal V1_ProvincialSurtax = V1_Provincial_Surtax(province, T4_AnnualBasicProvincialTax);
            decimal V2_ExtraTax = V2_Extra_Tax(province, A_AnnualTaxableIncome);
            decimal S_ProvincialTaxReduction = S_Provincial_Tax_Reduction(province, A_AnnualTaxableIncome, T4_AnnualBasicProvincialTax, V1_ProvincialSurtax, disabledDependents);
            decimal LCP = LCP_Provincial_Labour_Sponsored_Funds_Credit(province, LCF_LabourSponsoredFunds);

            // T2 = T4 + V1 + V2 − S − LCP, floored at zero. Outside Ontario, V1, V2 and S are
            // zero, and outside MB, NB, NS and SK, LCP is zero.
            T2 = Math.Max(T4_AnnualBasicProvincialTax + V1_ProvincialSurtax + V2_ExtraTax - S_ProvincialTaxReduction - LCP, decimal.Zero);

            return RoundNumber(T2, 2);
        }

        // Step 11 Factor T3 - Annual Basic Federal Tax
        private static decimal T3_Annual_Basic_Federal_Tax
            (
                decimal A_AnnualTaxableIncome,
                decimal C_CanadaPensionPlan,
                decimal EI_EmploymentInsurancePremium,
                decimal K3_OtherFederalTaxCredits,
                int P_AnnualNumberPayPeriods,
                int td1_FederalClaimCode,

                decimal cppTaxCreditBase,
                decimal eiTaxCreditBase,
                decimal ppipTaxCreditBase,
                string province
            )
        {
            // R and K come from the same federal bracket. K1 depends on income through the basic
            // personal amount phase-out and on the claim code.
            decimal R_FederalTaxRate = R_Federal_Tax_Rate(A_AnnualTaxableIncome);                                        // Step 1 - Factor R
            decimal K_FederalRateAdjustment = K_Federal_Rate_Adjustment(A_AnnualTaxableIncome);                         // Step 2 - Factor K
            decimal K1_FederalPersonalTaxCredit = Calculate_Federal_BPA(A_AnnualTaxableIncome, td1_FederalClaimCode);   // Step 3 - Factor K1
            decimal K2_CPPPremiumsTaxCredit = K2_Federal_CPPContributions_And_EIPremiums_Tax_Credits(      // Step 4 - Factor K2
                cppTaxCreditBase, eiTaxCreditBase, ppipTaxCreditBase, province);
            decimal K4_EmploymentCredit = K4_Employment_Credit(A_AnnualTaxableIncome);                                  // Step 5 - Factor K4
            // Example: income 49400, claim code 1, K2 560 and K3 0 give 0.14 × 49400 = 6916 −
            // 2303.28 − 560 − 210.14 = 3842.58.
            decimal T3_AnnualBasicFederalTax = Math.Max(                                                                 // Step 6 - Factor T3
                R_FederalTaxRate * A_AnnualTaxableIncome - K_FederalRateAdjustment - K1_FederalPersonalTaxCredit -
                K2_CPPPremiumsTaxCredit - K3_OtherFederalTaxCredits - K4_EmploymentCredit, decimal.Zero);

            return RoundNumber(T3_AnnualBasicFederalTax, 2);
        }

        // Step 11 Factor T4 - Annual Basic Provincial Tax
        private static decimal T4_Annual_Basic_Provincial_Tax
            (
                decimal A_AnnualTaxableIncome,
                decimal C_CanadaPensionPlan,
                decimal EI_EmploymentInsurancePremium,
                decimal K3P_OtherProvincialTaxCredits,
                int P_AnnualNumberPayPeriods,
                int td1_ProvincialClaimCode,
                decimal E_Quebec_PersonalTaxCredits,
                decimal K1_Quebec_SpecialCredits,
                decimal Q_Quebec_FTQPurchase,
                decimal Q1_Quebec_FondactionPurchase,
                decimal ytdQuebecFtqPurchases,
                decimal ytdQuebecFondactionPurchases,
                decimal cppTaxCreditBase,
                decimal eiTaxCreditBase,
                string province,
                decimal HD_PrescribedZoneDeduction
            )
        {
            decimal T4 = 0;

            // V and KP are looked up against the same province thresholds, so they always come
            // from the same bracket.
            decimal V_provincialTaxRate = V_Provincial_Tax_Rate(province, A_AnnualTaxableIncome);                    //  Step 1 - Factor V
            decimal KP_ProvincialRateAdjustment = KP_Provincial_Rate_Adjustment(province, A_AnnualTaxableIncome);    //  Step 2 - Factor KP

            // Quebec takes its credits from E, K1, FTQ and Fondaction instead of the claim-code,
            // CPP/EI and employment credits used by the other provinces.
            if (province == "QC")
            {
                decimal A_AnnualTaxableIncomeRate = A_AnnualTaxableIncome;
                decimal KP_ProvincialRateAdjustmentTotal = KP_ProvincialRateAdjustment;

                decimal Q_FTQtaxCredit = 0;
                decimal Q_FondactionTaxCredit = 0;

                // E is rounded to whole dollars before the 14% factor. Example: 18056.40 becomes
                // 18056, giving 2527.84.
                int quebecPersonalTaxCredits = (int)RoundNumber(E_Quebec_PersonalTaxCredits, 0);
                decimal K3P_QuebecPersonalTaxCredits = RoundNumber(Quebec_PersonalTaxCreditFactor * quebecPersonalTaxCredits, 2);

                // Year-to-date and current purchases of both funds are summed for the limit test;
                // if the sum reaches 5000, both credits stay zero.
                if (ytdQuebecFtqPurchases + Q_Quebec_FTQPurchase + ytdQuebecFondactionPurchases + Q1_Quebec_FondactionPurchase < Quebec_FtqAndFondactionCreditLimit)
                {
                    // Annualized credit. Example: 26 periods and a 50 FTQ purchase give 26 × 50 ×
                    // 0.15 = 195.00.
                    Q_FTQtaxCredit = RoundNumber(P_AnnualNumberPayPeriods * Q_Quebec_FTQPurchase * Quebec_FtqCreditRate, 2);
                    Q_FondactionTaxCredit = RoundNumber(P_AnnualNumberPayPeriods * Q1_Quebec_FondactionPurchase * Quebec_FondactionCreditRate, 2);
                }

                T4 = Math.Max(
                        V_provincialTaxRate * A_AnnualTaxableIncomeRate
                        - KP_ProvincialRateAdjustmentTotal
                        - K1_Quebec_SpecialCredits
                        - K3P_QuebecPersonalTaxCredits
                        - Q_FTQtaxCredit
                        - Q_FondactionTaxCredit,
                        decimal.Zero);
            }
            else
            {
                // K1P and K2P are computed before K5P because the Alberta supplemental credit is
                // derived from them.
                decimal K1P_ProvincialTaxCredit = K1P_Provincial_Personal_Tax_Credit(province, td1_ProvincialClaimCode, A_AnnualTaxableIncome, HD_PrescribedZoneDeduction);
                decimal K2P_CPPPremiumsTaxCredit = K2P_Provincial_CPPContributions_And_EIPremiums_Tax_Credits(province, cppTaxCreditBase, eiTaxCreditBase);
                decimal K4P_EmploymentCredit = K4P_Employment_Credit(province, A_AnnualTaxableIncome);
                decimal K5P_SupplementalNonrefundableCredit = K5P_Supplemental_Nonrefundable_Credit(province, K1P_ProvincialTaxCredit, K2P_CPPPremiumsTaxCredit, A_AnnualTaxableIncome);

                // K2P can be below zero only when the combined CPP and EI bases are negative,
                // since every listed credit rate is positive.
                if (K2P_CPPPremiumsTaxCredit < 0) // not able to calculate provicial taxes if negative K2P_CPPPremiumsTaxCredit input by user
                {
                    T4 = 0;
                }
                else
                {
                    // Example for Ontario: income 49400, code 1, and bases totalling 4000 give
                    // 0.0505 × 49400 = 2494.70 − 655.94 − 202.00 = 1636.76.
                    T4 = Math.Max(V_provincialTaxRate * A_AnnualTaxableIncome - KP_ProvincialRateAdjustment - K1P_ProvincialTaxCredit - K2P_CPPPremiumsTaxCredit
                        - K3P_OtherProvincialTaxCredits - K4P_EmploymentCredit - K5P_SupplementalNonrefundableCredit, decimal.Zero);
                }
            }

            return RoundNumber(T4, 2);
        }

        // Step 12 Factor V - Provincial Tax Rate
        private static decimal V_Provincial_Tax_Rate(string province, decimal A_AnnualTaxableIncome)
        {
            decimal V = 0;
            List<int> bracketThresholds = new List<int>();
            List<decimal> bracketRates = new List<decimal>();

            // Any code not in the switch leaves the lists empty, so V stays 0.
            switch (province)
            {
                case "AB":
                    bracketThresholds = Alberta_BracketThresholds;
                    bracketRates = Alberta_BracketRates;
                    break;
                case "BC":
                    bracketThresholds = BritishColumbia_BracketThresholds;
                    bracketRates = BritishColumbia_BracketRates;
                    break;
                case "MB":
                    bracketThresholds = Manitoba_BracketThresholds;
                    bracketRates = Manitoba_BracketRates;
                    break;
                case "NB":
                    bracketThresholds = NewBrunswick_BracketThresholds;
                    bracketRates = NewBrunswick_BracketRates;
                    break;
                case "NL":
                    bracketThresholds = NewfoundlandLabrador_BracketThresholds;
                    bracketRates = NewfoundlandLabrador_BracketRates;
                    break;
                case "NS":
                    bracketThresholds = NovaScotia_BracketThresholds;
                    bracketRates = NovaScotia_BracketRates;
                    break;
                case "NT":
                    bracketThresholds = NorthwestTerritories_BracketThresholds;
                    bracketRates = NorthwestTerritories_BracketRates;
                    break;
                case "NU":
                    bracketThresholds = Nunavut_BracketThresholds;
                    bracketRates = Nunavut_BracketRates;
                    break;
                case "ON":
                    bracketThresholds = Ontario_BracketThresholds;
                    bracketRates = Ontario_BracketRates;
                    break;
                case "PE":
                    bracketThresholds = PrinceEdwardIsland_BracketThresholds;
                    bracketRates = PrinceEdwardIsland_BracketRates;
                    break;
                case "QC":
                    bracketThresholds = Quebec_BracketThresholds;
                    bracketRates = Quebec_BracketRates;
                    break;
                case "SK":
                    bracketThresholds = Saskatchewan_BracketThresholds;
                    bracketRates = Saskatchewan_BracketRates;
                    break;
                case "YT":
                    bracketThresholds = Yukon_BracketThresholds;
                    bracketRates = Yukon_BracketRates;
                    break;
            }

            // Inclusive first-match lookup, the same as for KP, keeping rate and constant in step.
            for (int x = 0; x < bracketThresholds.Count; x++)
            {
                if (A_AnnualTaxableIncome <= bracketThresholds[x])
                {
                    V = bracketRates[x];
                    break;
                }
            }
            return V;
        }

        // Step 13 Factor V1 -- Provincial Surtax only in Ontario
        private static decimal V1_Provincial_Surtax(string province, decimal T4_AnnualBasicProvincialTax)
        {
            decimal V1 = 0;
            List<decimal> bracketRates = new List<decimal>();
            List<int> bracketThresholds = new List<int>();

            // Only Ontario fills the lists; elsewhere the loop does not run and V1 is 0.
            if(province == "ON")
            {
                bracketRates = Ontario_V1Rates;
                bracketThresholds = Ontario_V1Brackets;
            }

            // Each bound the tax exceeds, past the first, adds its rate times the tax over the
            // previous bound; the loop stops at the first bound not exceeded. Index 0 adds
            // nothing, so Ontario_V1Rates[0] is never read. Example: T4 8000 gives 0.2 × 2182 +
            // 0.36 × 554 = 436.40 + 199.44 = 635.84, and T4 6000 gives 0.2 × 182 = 36.40.
            for (int x = 0; x < bracketThresholds.Count; x++)
            {
                if (T4_AnnualBasicProvincialTax <= bracketThresholds[x])
                {
                    if (x > 0)
                    {
                        V1 += bracketRates[x] * (T4_AnnualBasicProvincialTax - bracketThresholds[x - 1]);
                    }
                    break;
                }
                else
                {
                    if (x > 0)
                    {
                        V1 += bracketRates[x] * (T4_AnnualBasicProvincialTax - bracketThresholds[x - 1]);
                    }
                }
            }

            return RoundNumber(V1, 2);
        }

        // Step 14 Factor V2 -- Extra Tax only in Ontario
        private static decimal V2_Extra_Tax(string province, decimal A_AnnualTaxableIncome)
        {
            decimal V2 = 0;

            // Ontario extra tax rises in stages with taxable income: zero up to 20000, then 6%
            // over 20000 capped at 300, then further stepped caps. Example: 30000 gives min(300,
            // 600) = 300, 40000 gives min(450, 540) = 450, and 60000 gives min(600, 3450) = 600.
            if (province == "ON")
            {
                if (A_AnnualTaxableIncome <= 20000)
                {
                    V2 = 0;
                }
                else if (A_AnnualTaxableIncome <= 36000)
                {
                    V2 = Math.Min(Ontario_S2, 0.06M * (A_AnnualTaxableIncome - 20000));
                }
                else if (A_AnnualTaxableIncome <= 48000)
                {
                    V2 = Math.Min(450, Ontario_S2 + 0.06M * (A_AnnualTaxableIncome - 36000));
                }
                else if (A_AnnualTaxableIncome <= 72000)
                {
                    V2 = Math.Min(600, 450 + 0.25M * (A_AnnualTaxableIncome - 48000));
                }
                else if (A_AnnualTaxableIncome <= 200000)
                {
                    V2 = Math.Min(ProvinciallyRegistered_LcfAmount, 600 + 0.25M * (A_AnnualTaxableIncome - 72000));
                }
                else
                {
                    V2 = Math.Min(900, ProvinciallyRegistered_LcfAmount + 0.25M * (A_AnnualTaxableIncome - 200000));
                }
            }

            return RoundNumber(V2, 2);

        }
        #endregion

        #region Privates
        /// <summary>
        /// Returns the federal personal credit K1, multiplied by 14% but not rounded. The basic
        /// amount is 16452 up to income 181440 and 14829 from 258482. Between those points it falls
        /// linearly with slope (16452 − 14829) / (258482 − 181440) = 1623 / 77042. Claim codes 1 to
        /// 10 add 2833 per step above 1, and codes above 1 then subtract 1416.5 once.
        /// </summary>
        private static decimal Calculate_Federal_BPA(decimal A_AnnualTaxableIncome, int federal_TD1_ClaimCode)
        {
            decimal T2_Amount = 0;
            decimal federal_TD1_ClaimCodeNumber = 0;

            // Bank applying a 1 or 2 claim code blind rounding
            if (A_AnnualTaxableIncome <= 181440)
            {
                T2_Amount = 16452;
            }
            else if (A_AnnualTaxableIncome < 258482)
            {
                // Example: income 200000 gives 16452 − 18560 × 0.0210664 = 16061.01 after
                // rounding.
                T2_Amount = 16452 - (A_AnnualTaxableIncome - 181440) * 0.0210664312972145063731471146M;
            }
            else
            {
                T2_Amount = 14829;
            }
            T2_Amount = RoundNumber(T2_Amount, 2);

            decimal TCP = 2833M;

            // the code block to claculate TCP
            if (federal_TD1_ClaimCode > 0 && federal_TD1_ClaimCode <= 10)
            {
                // Example: code 3 gives 16452 + 2 × 2833 = 22118, and the step below makes it
                // 20701.5, so K1 = 2898.21.
                federal_TD1_ClaimCodeNumber = T2_Amount + (federal_TD1_ClaimCode - 1) * TCP;
            }
            // Code 0 leaves the amount at 0. A code above 10 skips the step above but still
            // reaches this one, giving −1416.5 and a K1 of −198.31.
            if (federal_TD1_ClaimCode > 1) // TD1_ClaimCode = 1, TCP deducted once
            {
                federal_TD1_ClaimCodeNumber -= TCP / 2;
            }
            return Federal_BracketRates[0] * federal_TD1_ClaimCodeNumber;
        }

        /// <summary>
        /// Manitoba personal credit. The phase-out income adds HD back to A. The amount is 15780 up
        /// to 200000 and falls by 0.0789 per dollar to zero at 400000, since 200000 × 0.0789 =
        /// 15780. Claim-code steps use 1693, and the total is priced at 10.8%, so code 1 at low
        /// income gives 1704.24.
        /// </summary>
        private static decimal Calculate_Manitoba_BPA(int provincial_TD1_ClaimCode, decimal A_AnnualTaxableIncome, decimal HD_PrescribedZoneDeduction)
        {
            decimal T2_Amount = 0;
            decimal provincial_TD1_ClaimCodeNumber = 0;

            decimal S_MB = A_AnnualTaxableIncome + HD_PrescribedZoneDeduction;

            // Bank applying a 1 or 2 claim code blind rounding
            if (S_MB <= 200000) // bracket1 threshold
            {
                T2_Amount = 15780;
            }
            else if (S_MB < 400000) // bracket2 theshold
            {
                T2_Amount = 15780 - (S_MB - 200000) * 789 * 0.0001M;
            }
            else
            {
                T2_Amount = 0;
            }
            T2_Amount = RoundNumber(T2_Amount, 2);

            decimal TCP = 1693;

            // the code block to calculate TCP
            if (provincial_TD1_ClaimCode > 0 && provincial_TD1_ClaimCode <= 10)
            {
                provincial_TD1_ClaimCodeNumber = T2_Amount + (provincial_TD1_ClaimCode - 1) * TCP;
            }
            if (provincial_TD1_ClaimCode > 1) // provincial TD1 = 1, TCP deducted once
            {
                provincial_TD1_ClaimCodeNumber -= TCP / 2;
            }
            return Manitoba_BracketRates[0] * provincial_TD1_ClaimCodeNumber;
        }
        /// <summary>
        /// Yukon personal credit uses the same amounts, phase-out and 2833 step as the federal one,
        /// priced at 6.4%. Code 1 at low income gives 1052.928, which K1P rounds to 1052.93.
        /// </summary>
        private static decimal Calculate_Yukon_BPA(int provincial_TD1_ClaimCode, decimal A_AnnualTaxableIncome)
        {
            decimal T2_Amount = 0;
            decimal provincial_TD1_ClaimCodeNumber = 0;

            // Bank applying a 1 or 2 claim code blind rounding
            if (A_AnnualTaxableIncome <= 181440) // bracket3 threshold
            {
                T2_Amount = 16452;
            }
            else if (A_AnnualTaxableIncome < 258482) // bracket4 theshold
            {
                T2_Amount = 16452 - (A_AnnualTaxableIncome - 181440) * 0.0210664312972145063731471146M;
            }
            else
            {
                T2_Amount = 14829;
            }
            T2_Amount = RoundNumber(T2_Amount, 2);

            decimal TCP = 2833M;

            // the code block to claculate TCP
            if (provincial_TD1_ClaimCode > 0 && provincial_TD1_ClaimCode <= 10)
            {
                provincial_TD1_ClaimCodeNumber = T2_Amount + (provincial_TD1_ClaimCode - 1) * TCP;
            }
            if (provincial_TD1_ClaimCode > 1) // provincial TD1 = 1, TCP deducted once
            {
                provincial_TD1_ClaimCodeNumber -= TCP / 2;
            }
            return Yukon_BracketRates[0] * provincial_TD1_ClaimCodeNumber;
        }


        /// <summary>
        /// Used for K2u in Step 4, Federal Tax Deductions and Credits; P34-5.
        /// </summary>
        /// <param name="annualNumberPayPeriods"></param>
        /// <param name="thisCheckSubjectWages"></param>
        /// <param name="ytdSubjectWages"></param>
        /// <param name="calcWageMax"></param>
        /// <param name="thisCheckAmount"></param>
        /// <param name="maxAmountForCreditBase"></param>
        /// <param name="isBonusCheck">For a bonus tax calculation where the last normal check should be counted at the ANNUAL rate.</param>
        /// <returns></returns>
        private static decimal CalculateBaseAmountForFederalTaxCreditsByWage
            (
            int annualNumberPayPeriods,
            decimal thisCheckSubjectWages,
            decimal ytdSubjectWages,
            decimal calcWageMax,
            decimal thisCheckAmount,
            decimal maxAmountForCreditBase,
            bool isBonusCheck
            )

        {
            decimal ubpa;

            //when calculating the bonus tax separately, the last regular paycheck needs to be included for annualizing using the annual pay periods, not just the bonus.
            if (isBonusCheck)
            {
                // A factor of one makes the check's own contribution the base instead of
                // annualizing it.
                annualNumberPayPeriods = 1;
            }

            // Step 6,7 c1 Note (line 1 on CPP form) or Step 2 (line 1 on EI form) : no more contribution should be made after max already achieved - Lines 1-3
            if (ytdSubjectWages + thisCheckSubjectWages >= calcWageMax)
            {
                // Once year-to-date plus current wages reach the wage maximum, the full base
                // maximum is used regardless of this check's contribution. Otherwise, with 26
                // periods, a 150 contribution and a 3500 cap, 3900 is cut to 3500.
                ubpa = maxAmountForCreditBase;
            }
            else
            {
                ubpa = Math.Min(annualNumberPayPeriods * thisCheckAmount, maxAmountForCreditBase);
            }

            return RoundNumber(ubpa, 2);
        }

        /// <summary>
        /// Same rule as the wage version, but it compares year-to-date plus current premium against
        /// a dollar maximum and has no bonus switch. The bonus path therefore still annualizes the
        /// PPIP base by the pay periods.
        /// </summary>
        private static decimal CalculateBaseAmountForFederalTaxCreditsByDollars
            (
            int annualNumberPayPeriods,
            decimal thisCheckAmount,
            decimal ytdAmount,
            decimal employeeMax,
            decimal maxAmountForCreditBase
            )
        {
            decimal ubpa;

            // Step 6,7 c1 Note (line 1 on CPP form) or Step 2 (line 1 on EI form) : no more contribution should be made after max already achieved - Lines 1-3
            if (ytdAmount + thisCheckAmount >= employeeMax)
            {
                ubpa = maxAmountForCreditBase;
            }
            else
            {
                ubpa = Math.Min(annualNumberPayPeriods * thisCheckAmount, maxAmountForCreditBase);
            }

            return RoundNumber(ubpa, 2);
        }

        private static bool IsCanadianProvince(string province)
        {
            string CanadianProvinces = "AB,BC,MB,NB,NL,NS,NT,NU,ON,PE,QC,SK,YT";

            // Membership is a substring search of the comma-joined list rather than a comparison
            // of whole codes; each of the thirteen listed codes matches.
            return CanadianProvinces.Contains(province);
        }
        #endregion

        #region Utility
        internal static decimal RoundNumber(decimal Num, int Decs)
        {
            // Rounds half away from zero, so 2.345 becomes 2.35 and −2.345 becomes −2.35, where
            // default banker's rounding would give 2.34.
            return Math.Round(Num, Decs, MidpointRounding.AwayFromZero);
        }
        #endregion       
    }
}
#pragma warning restore 1591
