using System;
using System.Windows.Forms;
using Sage.DateUtilities;

namespace ZalriRix.PayrollTax
{
    /// <summary>
    /// Holds one tax year's fixed Canadian payroll rates and limits. The income tax methods return
    /// zero until Init has received the expected handshake. Rates are percentages, so 5.95 means
    /// 5.95%.
    /// </summary>
    public class PayrollTaxes_Canada
    {
        #region Class members

        //  Flag to indicate whether the initialization code was ran.

        bool isInitialized;

        //  SAGE 100 Contractor Payroll Taxes Version 2026.1 (January of 2026)

        private int _taxYear = 2026;
        /// <summary>
        /// Returned as-is by TaxFileVersion. Change it together with _taxYear and _taxFileDate when
        /// the year's figures are replaced.
        /// </summary>
        private string _taxFileVersion = "2026.1";
        /// <summary>
        /// TaxFileDate takes characters 0-1, 3-4 and 6 onward, so this must stay in a fixed
        /// "nn/nn/yyyy" layout with two-digit fields.
        /// </summary>
        private string _taxFileDate = "01/01/2026";

        //  Canada Pension Plan Data

        private decimal _cppAnnualBasicExemption = 3500M;
        /// <summary>
        /// Employee total CPP rate, which is the base rate (4.95) plus the additional rate (1.0).
        /// The F5 and base-contribution splits divide by this, so the three must stay consistent
        /// and this must never be zero.
        /// </summary>
        private decimal _employeeCPPTaxRate = 5.95M;
        /// <summary>
        /// The CPP cap on the employee's maximum contribution is (max wage - basic exemption) x
        /// base rate: (74600 - 3500) x 4.95% = 3519.45, which is the base maximum.
        /// </summary>
        private decimal _employeeCPPMaxWage = 74600M;
        /// <summary>
        /// Prior-year ceilings are exposed for callers that still process the previous year's
        /// wages.
        /// </summary>
        private decimal _priorYearCPPMaxWage = 71300M;
        private decimal _priorYearEIMaxWage = 65700M;
        private decimal _employerCPPTaxRate = 5.95M;
        /// <summary>
        /// The employer ceiling and rate mirror the employee ones, so keep each pair equal when
        /// updating.
        /// </summary>
        private decimal _employerCPPMaxWage = 74600M;

        private decimal _baseContributionCPPTaxRate = 4.95M;
        /// <summary>
        /// Equals (74600 - 3500) x 4.95% = 3519.45.
        /// </summary>
        private decimal _baseContributionCPPTMaxAmount = 3519.45M;
        private decimal _baseContributionQPPTaxRate = 5.30M;
        /// <summary>
        /// Equals (74600 - 3500) x 5.30% = 3768.30.
        /// </summary>
        private decimal _baseContributionQPPTMaxAmount = 3768.30M;

        /// <summary>
        /// The same additional rate is used for both CPP and QPP, so one value serves both splits.
        /// </summary>
        private decimal _additionalContributionCppQppTaxRate = 1.0M;

        //  Second Canada Pension Plan Data

        private decimal _secondCPPTaxRate = 4M;
        /// <summary>
        /// The second-tier band starts where the first-tier ceiling ends, so this must match
        /// _employeeCPPMaxWage.
        /// </summary>
        private decimal _secondCPPThreshhold = 74600M;
        private decimal _secondCPPMaxWage = 85000M;
        /// <summary>
        /// Equals (85000 - 74600) x 4% = 416.
        /// </summary>
        private decimal _secondCPPMaxDollars = 416M;
        private decimal _secondQPPTaxRate = 4M;
        private decimal _secondQPPThreshhold = 74600M;
        private decimal _secondQPPMaxWage = 85000M;
        /// <summary>
        /// Equals (85000 - 74600) x 4% = 416, the same as the CPP2 figure.
        /// </summary>
        private decimal _secondQPPMaxDollars = 416M;

        //  Employment Insurance Data

        private decimal _employeeEITaxRate = 1.63M;
        private decimal _employeeEIMaxWage = 68900M;
        /// <summary>
        /// Equals 68900 x 1.63% = 1123.07.
        /// </summary>
        private decimal _employeeEIMaxDollars = 1123.07M;
        /// <summary>
        /// The employer rate is 1.4 times the employee rate: 1.63 x 1.4 = 2.282.
        /// </summary>
        private decimal _employerEITaxRate = 2.282M;
        private decimal _employerEIMaxWage = 68900M;
        /// <summary>
        /// Equals 1123.07 x 1.4 = 1572.298, rounded to 1572.30.
        /// </summary>
        private decimal _employerEIMaxDollars = 1572.30M;

        //  Quebec Pension Plan Data

        private decimal _employeeQPPTaxRate = 6.30M;
        private decimal _employeeQPPMaxWage = 74600M;
        /// <summary>
        /// Equals (74600 - 3500) x 6.30% = 4479.30. The CPP basic exemption is also applied here.
        /// </summary>
        private decimal _employeeQPPMaxDollars = 4479.30M;
        private decimal _employerQPPTaxRate = 6.30M;
        private decimal _employerQPPMaxWage = 74600M;
        private decimal _employerQPPMaxDollars = 4479.30M;

        // Quebec Employment Insurance Data

        private decimal _employeeQuebecEITaxRate = 1.30M;
        private decimal _employeeQuebecEIMaxWage = 68900M;
        /// <summary>
        /// Equals 68900 x 1.30% = 895.70.
        /// </summary>
        private decimal _employeeQuebecEIMaxDollars = 895.70M;
        /// <summary>
        /// The employer rate is 1.4 times the employee rate: 1.30 x 1.4 = 1.82.
        /// </summary>
        private decimal _employerQuebecEITaxRate = 1.820M;
        private decimal _employerQuebecEIMaxWage = 68900M;
        /// <summary>
        /// Equals 895.70 x 1.4 = 1253.98.
        /// </summary>
        private decimal _employerQuebecEIMaxDollars = 1253.98M;

        //  Quebec Parental Insurance Plan Data

        private decimal _employeePPIPTaxRate = 0.43M;
        private decimal _employeePPIPMaxWage = 103000M;
        /// <summary>
        /// Equals 103000 x 0.43% = 442.90.
        /// </summary>
        private decimal _employeePPIPMaxDollars = 442.90M;
        private decimal _employerPPIPTaxRate = 0.602M;
        private decimal _employerPPIPMaxWage = 103000M;
        /// <summary>
        /// Equals 103000 x 0.602% = 620.06.
        /// </summary>
        private decimal _employerPPIPMaxDollars = 620.06M;

        // Quebec Personal Tax Credit Indexation Factor

        private decimal _quebecPersonalTaxCreditIndexationFactor = 2.05M;

        #endregion

        #region public constant values

        //  CPP values

        public decimal CppAnnualBasicExemption(int taxYear)
        {
            // taxYear is ignored, so the current year's exemption is returned for any year passed
            // in.
            return _cppAnnualBasicExemption;
        }

        /// <summary>
        /// Sets the flag that the ComputeIncomeTaxes methods check. Any other value leaves the
        /// object uninitialized; it does not reset the flag once it is set. The comparison is an
        /// exact, case-sensitive string match.
        /// </summary>
        public void Init(string handshake)
        {
            // If a vendor calls this interface with the magic word, they have been approved...

            if (handshake == "FUZZYSAUSAGE")
            {
                // Stays true for the life of this instance.
                isInitialized = true;
            }
        }

        public string TaxFileVersion
        {
            get{ return _taxFileVersion; }
        }

        /// <summary>
        /// When isUSDateFormat is true, this swaps the first two fields of the stored date.
        /// Otherwise it returns the stored text unchanged.
        /// </summary>
        public string TaxFileDate(bool isUSDateFormat)
        {
            string parsedInDate = _taxFileDate;

            // Oops, need to reformat the date from the US style if called by non-US Tax Tables...

            if (isUSDateFormat == true)
            {
                // Substring throws if the stored date is shorter than seven characters.
                string dd = parsedInDate.Substring(0, 2);
                string mm = parsedInDate.Substring(3, 2);
                string yyyy = parsedInDate.Substring(6);

                // Reformat the date and return as a string with slashes...

                parsedInDate = mm + "/" + dd + "/" + yyyy;
            }

            // Always returned with slash separators, whichever branch runs.
            return parsedInDate;
        }

        public int TaxYear
        {
            get{ return _taxYear; }
        }

        public decimal EmployeeCPPTaxRate
        {
            get{ return _employeeCPPTaxRate; }
        }

        public decimal EmployeeCPPMaxWage
        {
            get{ return _employeeCPPMaxWage; }
        }

        public decimal PriorYearCPPMaxWage
        {
            get{ return _priorYearCPPMaxWage; }
        }

        public decimal EmployerCPPTaxRate
        {
            get{ return _employerCPPTaxRate; }
        }

        public decimal EmployerCPPMaxWage
        {
            get{ return _employerCPPMaxWage; }
        }

        public decimal BaseContributionCPPTaxRate
        {
            get{ return _baseContributionCPPTaxRate; }
        }

        public decimal BaseContributionCPPTMaxAmount
        {
            get{ return _baseContributionCPPTMaxAmount; }
        }

        public decimal BaseContributionQPPTaxRate
        {
            get{ return _baseContributionQPPTaxRate; }
        }

        public decimal BaseContributionQPPTMaxAmount
        {
            get{ return _baseContributionQPPTMaxAmount; }
        }

        //  CPP2 values

        public decimal SecondCPPTaxRate
        {
            get{ return _secondCPPTaxRate; }
        }

        public decimal SecondCPPThreshhold
        {
            get{ return _secondCPPThreshhold; }
        }

        public decimal SecondCPPMaxWage
        {
            get{ return _secondCPPMaxWage; }
        }

        public decimal SecondCPPMaxDollars
        {
            get{ return _secondCPPMaxDollars; }
        }

        public decimal SecondQPPTaxRate
        {
            get{ return _secondQPPTaxRate; }
        }

        public decimal SecondQPPThreshhold
        {
            get{ return _secondQPPThreshhold; }
        }

        public decimal SecondQPPMaxWage
        {
            get{ return _secondQPPMaxWage; }
        }

        public decimal SecondQPPMaxDollars
        {
            get{ return _secondQPPMaxDollars; }
        }

        //  EI values

        public decimal EmployeeEITaxRate
        {
            get{ return _employeeEITaxRate; }
        }

        public decimal EmployeeEIMaxWage
        {
            get{ return _employeeEIMaxWage; }
        }

        public decimal EmployeeEIMaxDollars
        {
            get{ return _employeeEIMaxDollars; }
        }

        public decimal EmployerEITaxRate
        {
            get{ return _employerEITaxRate; }
        }

        public decimal EmployerEIMaxWage
        {
            get{ return _employerEIMaxWage; }
        }

        public decimal EmployerEIMaxDollars
        {
            get{ return _employerEIMaxDollars; }
        }

        public decimal PriorYearEIMaxWage
        {
            get{ return _priorYearEIMaxWage; }
        }

        //  QPP values

        public decimal EmployeeQPPTaxRate
        {
            get{ return _employeeQPPTaxRate; }
        }

        public decimal EmployeeQPPMaxWage
        {
            get{ return _employeeQPPMaxWage; }
        }

        public decimal EmployeeQPPMaxDollars
        {
            get{ return _employeeQPPMaxDollars; }
        }

        public decimal EmployerQPPTaxRate
        {
            get{ return _employerQPPTaxRate; }
        }

        public decimal EmployerQPPMaxWage
        {
            get{ return _employerQPPMaxWage; }
        }

        public decimal EmployerQPPMaxDollars
        {
            get{ return _employerQPPMaxDollars; }
        }

        //  Quebec EI values

        public decimal EmployeeQuebecEITaxRate
        {
            get{ return _employeeQuebecEITaxRate; }
        }

        public decimal EmployeeQuebecEIMaxWage
        {
            get{ return _employeeQuebecEIMaxWage; }
        }

        public decimal EmployeeQuebecEIMaxDollars
        {
            get{ return _employeeQuebecEIMaxDollars; }
        }

        public decimal EmployerQuebecEITaxRate
        {
            get{ return _employerQuebecEITaxRate; }
        }

        public decimal EmployerQuebecEIMaxWage
        {
            get{ return _employerQuebecEIMaxWage; }
        }

        public decimal EmployerQuebecEIMaxDollars
        {
            get{ return _employerQuebecEIMaxDollars; }
        }

        //  Qubec PPIP values

        public decimal EmployeePPIPTaxRate
        {
            get{ return _employeePPIPTaxRate; }
        }

        public decimal EmployeePPIPMaxWage
        {
            get{ return _employeePPIPMaxWage; }
        }

        public decimal EmployeePPIPMaxDollars
        {
            get{ return _employeePPIPMaxDollars; }
        }

        public decimal EmployerPPIPTaxRate
        {
            get{ return _employerPPIPTaxRate; }
        }

        public decimal EmployerPPIPMaxWage
        {
            get{ return _employerPPIPMaxWage; }
        }

        public decimal EmployerPPIPMaxDollars
        {
            get{ return _employerPPIPMaxDollars; }
        }

        //  Quebec Taxes

        public decimal QuebecPersonalTaxCreditIndexationFactor
        {
            get{ return _quebecPersonalTaxCreditIndexationFactor; }
        }
        #endregion
        #region Public Tax Calculations
        //  Calculation of Income Tax withholding. These amounts are based on the data in the Employee Record that includes
        //  the Federal and Provincial Tax Credit Claim codes. The actual computation is perfomed by private methods.

        public void ComputeIncomeTaxes(
            int P_AnnualNumberPayPeriods, //  Field P, Annual number of pay periods, Annual TD1 federal tax.
            decimal I_GrossPay,             //  Field I, Gross pay this period
            decimal F_PensionPlanContributions, //  Field F, Union pension plan contributions
            decimal F1_OtherDeductions, //  Field F1, Other deductions from income
            decimal F2_AlimonyPayments, //  Field F2, Alimony or maintenance receipt payments
            decimal U1_UnionDues,   //  Field U1, Union dues
            decimal HD_PrescribedZoneDeduction, //  Field HD, Deduction for employees in prescribed zones
            decimal LCF_LabourSponsoredFunds_FederallyRegistered, //  Field LCF, Deduction for employees with federally registered labour sponsored funds
            decimal LCF_LabourSponsoredFunds_ProvinciallyRegistered, //  Field LCF, Deduction for employees with federally registered labour sponsored funds
            decimal L_AdditionalTax,    //  Field L, Additional Federal tax
            decimal C_CanadaPensionPlan, //  Field C, Canada Pension Plan contribution amount
            decimal C2_SecondCanadaPensionPlan, //  Field C2, Second Canada Pension Plan contribution amount
            decimal EI_EmploymentInsurancePremium, //  Field EI, Employment Insurance premium amount
            decimal K2Q3_ProvincialParentalInsurancePlanPremium, //  Field K2Q3, Parental Insurance premium amount
            decimal K3_OtherFederalTaxCredits, //  Field K3, Other Federal tax credits. NB: In TD1, value on line 37
            decimal K3P_OtherProvincialTaxCredits, //  Field K3P, Other Provincial tax credits. NB: In TP-0323.3-V, value on line 32
            int td1_FederalClaimCode,   //  Field HCLMC, Federal Tax Credit Claim Code
            int td1_ProvincialClaimCode, //  Field PCLMC, Provincial Tax Credit Claim Code
            int disabledDependents, // Field DIS, Number of Disabled dependents
            decimal E_Quebec_PersonalTaxCredits, //  Field E, Personal tax credits from the TP-o330-WVA Form
            decimal F_Quebec_CIPPurchase,   //  Field F, Quebec CIP Purchase
            decimal J_Quebec_SpecialDeductions, //  Field J, Special deductions from the TP-0323.3-V Form
            decimal K1_Quebec_SpecialCredits, //  Field K1, Special tax credits from the TP-0323.3-V Form
            decimal Q_Quebec_FTQPurchase,   //  Field Q, FTQ Solidarity Plan purchase
            decimal Q1_Quebec_FondactionPurchase, //  Field Q1, Fondation Solidarity Plan purchase
            decimal L_Quebec_AdditionalTax, // Quebec Additional Tax
            decimal cppWages, // Please pass in the wages to use to calculate CPP taxes here.
            decimal eiWages, // Please pass in the wages to use to calculate EI taxes here.
            decimal ytdCPPWages, // Please pass in the wages used to calculate YTD CPP taxes already paid.
            decimal ytdEIWages, // Please pass in the wages used to calculate YTD EI taxes already paid.
            decimal ytdPPIPPremiums,   // Please pass in the YTD PPIP to use to cap.  This is typically just the YTD for the employee.
            decimal ytdQuebecFtqPurchases,   // Please pass in the YTD FTQ to use to cap.  This is typically just the YTD for the employee.
            decimal ytdQuebecFondactionPurchases, // Please pass in the YTD Fondaction to use to cap.  This is typically just the YTD for the employee.
            decimal employeePPIPMaxDolllars, // Please pass in the Employee Annual PPIP Max here.
            string province,    // Please pass in the province here.
            out decimal federalTax,  // and these are the results after the calculation is performed.
            out decimal provincialTax
        )
        {
            // The out parameters must be assigned before returning. When uninitialized, the caller
            // gets zero tax and no error.
            federalTax = 0;
            provincialTax = 0;

            // The additional CPP/QPP part (F5) is derived here from C, so callers pass only the
            // total contribution. The province decides whether the QPP or CPP rate is used.
            if (isInitialized)
                TaxTables_Canada.CalculateFederalAndProvincialIncomeTaxes(
                    P_AnnualNumberPayPeriods,
                    I_GrossPay,
                    F_PensionPlanContributions,
                    F1_OtherDeductions,
                    F2_AlimonyPayments,
                    F5_Canada_Pension_Plan_Additional_Contribution(C_CanadaPensionPlan, province),
                    U1_UnionDues,
                    HD_PrescribedZoneDeduction,
                    LCF_LabourSponsoredFunds_FederallyRegistered,
                    LCF_LabourSponsoredFunds_ProvinciallyRegistered,
                    L_AdditionalTax,
                    C_CanadaPensionPlan,
                    C2_SecondCanadaPensionPlan,
                    EI_EmploymentInsurancePremium,
                    K2Q3_ProvincialParentalInsurancePlanPremium,
                    K3_OtherFederalTaxCredits,
                    K3P_OtherProvincialTaxCredits,
                    td1_FederalClaimCode,
                    td1_ProvincialClaimCode,
                    disabledDependents,
                    E_Quebec_PersonalTaxCredits,
                    F_Quebec_CIPPurchase,
                    J_Quebec_SpecialDeductions,
                    K1_Quebec_SpecialCredits,
                    Q_Quebec_FTQPurchase,
                    Q1_Quebec_FondactionPurchase,
                    L_Quebec_AdditionalTax,
                    cppWages,
                    eiWages,
                    ytdCPPWages,
                    ytdEIWages,
                    ytdPPIPPremiums,
                    ytdQuebecFtqPurchases,
                    ytdQuebecFondactionPurchases,
                    employeePPIPMaxDolllars,
                    province,
                    out federalTax,
                    out provincialTax
                );
        }

        //  Calculation of Income Tax withholding on a Bonus. These amounts are based on the data in the Employee Record that includes
        //  the Federal and Provincial Tax Credit Claim codes. The actual computation is perfomed by private methods.

        //  NB: These Canadian tax calculations match the labels that appear on the T4127 Payroll Deductions Formulas - Effective January 2015.
        //  This form uses different letters and names reflect those included on the original documents.

        public void ComputeIncomeTaxesOnBonus(
            int P_AnnualNumberPayPeriods, //  A, Annual number of pay periods, Annual TD1 federal tax.
            decimal I_GrossPay,             //  H, Annual salary or wages plus the current bonus payment
            decimal F_F2_F5A_U1_TaxDeductions, //  E, Union pension plan contributions, Canada Pension Plan additional contribution
                                   //  and union dues this period, and JJoint union/management dues
            decimal HD_PrescribedZoneDeduction, //  J1, Deduction for employees in prescribed zones
            decimal LCF_LabourSponsoredFunds_FederallyRegistered, //  J2, Deduction for employees with federally registered labour sponsored funds
            decimal LCF_LabourSponsoredFunds_ProvinciallyRegistered, //  J2, Deduction for employees with federally registered labour sponsored funds
            decimal F1_OtherDeductions, //  F1, Other deductions from income
            decimal B_GrossForCurrentBonus, //  B, Gross amount paid or payable this pay period
            decimal F3_F5B_TaxDeductionsForCurrentBonus, //  F3, Tax deductions and contributions for current bonus payment
            decimal B1_GrossForAllPreviousBonuses, //  B1, Gross amount of all other bonuses on which tax has been calculated
            decimal F4_F5Bytd_TaxDeductionsForAllPreviousBonuses,   //  F4, Tax deductions and contributions for all previous bonus payments
            decimal C_CanadaPensionPlan, //  C, Canada Pension Plan contribution amount
            decimal C2_SecondCanadaPensionPlan, //  C2, Year's additional maximum contribution
            decimal EI_EmploymentInsurancePremium, //  EI, Employment Insurance premium amount
            decimal K2Q3_ProvincialParentalInsurancePlanPremium, //  K2Q3, Provincial Parental Insurance Plan premium amount
            decimal K3_OtherFederalTaxCredits, //  K3, Other Federal tax credits. NB: TD1 line 37
            decimal K3P_OtherProvincialTaxCredits, //  K3P, Other Provincial tax credits. TP-1015.3 Line 11
            int td1_FederalClaimCode,   //  Field HCLMC, Federal Tax Credit Claim Code
            int td1_ProvincialClaimCode, //  Field PCLMC, Provincial Tax Credit Claim Code
            int disabledDependents, // Field DIS, Number of Disabled dependents
            decimal F_Quebec_PensionPlanContributionsForCurrentBonus, //  F, Pension plan contributions from TP-1015.3-V Line 7
            decimal F_Quebec_CIPPurchaseForCurrentBonus, //  F, Cash incentive plan purchase from TP-1015.3-V Line 7a.
            decimal F_Quebec_PensionPlanContributionsForAllPreviousBonuses, //  F, Pension plan contributions from TP-1015.4-V Line 4
            decimal F_Quebec_CIPPurchaseForAllPreviousBonuses, //  F, Cash incentive plan purchase from TP-1015.4-V Line 4a.
            decimal F_Quebec_PensionPlanContributionsForLastRegularPay, //  F, Pension plan contributions from TP-1015.3-V Line 5
            decimal F_Quebec_CIPPurchaseForLastRegularPay, //  F, Cash incentive plan purchase from TP-1015.3-V Line 5.
            decimal J_Quebec_SpecialDeductions, //  Field J, Special deductions from the TP-0323.3-V Form
            decimal cppWages, // Please pass in the wages to use to calculate CPP taxes here.
            decimal eiWages, // Please pass in the wages to use to calculate EI taxes here.
            decimal ytdGrossWages, // Please pass in the gross wages to use to calculate Quebec K1R constant here.
            decimal ytdCPPWages, // Please pass in the wages used to calculate YTD CPP taxes already paid.
            decimal ytdEIWages, // Please pass in the wages used to calculate YTD EI taxes already paid.
            decimal ytdPPIPPremiums,   // Please pass in the YTD PPIP to use to cap.  This is typically just the YTD for the employee.
            decimal employeePPIPMaxDolllars, // Please pass in the Employee Annual PPIP Max here.
            string province,    // Please pass in the province here.
            out decimal federalTax,  // and these are the results after the calculation is performed.
            out decimal provincialTax
        )
        {
            // The out parameters must be assigned before returning. When uninitialized, the caller
            // gets zero tax and no error.
            federalTax = 0;
            provincialTax = 0;

            // Unlike the regular-pay path, the F5 amounts arrive already folded into the combined
            // deduction arguments. No split is done here.
            if (isInitialized)
                TaxTables_Canada.CalculateFederalAndProvincialIncomeTaxesOnBonus(
                    P_AnnualNumberPayPeriods,
                    I_GrossPay,
                    F_F2_F5A_U1_TaxDeductions,
                    HD_PrescribedZoneDeduction,
                    LCF_LabourSponsoredFunds_FederallyRegistered,
                    LCF_LabourSponsoredFunds_ProvinciallyRegistered,
                    F1_OtherDeductions,
                    B_GrossForCurrentBonus,
                    F3_F5B_TaxDeductionsForCurrentBonus,
                    B1_GrossForAllPreviousBonuses,
                    F4_F5Bytd_TaxDeductionsForAllPreviousBonuses,
                    C_CanadaPensionPlan,
                    C2_SecondCanadaPensionPlan,
                    EI_EmploymentInsurancePremium,
                    K2Q3_ProvincialParentalInsurancePlanPremium,
                    K3_OtherFederalTaxCredits,
                    K3P_OtherProvincialTaxCredits,
                    td1_FederalClaimCode,
                    td1_ProvincialClaimCode,
                    disabledDependents,
                    F_Quebec_PensionPlanContributionsForCurrentBonus,
                    F_Quebec_CIPPurchaseForCurrentBonus,
                    F_Quebec_PensionPlanContributionsForAllPreviousBonuses,
                    F_Quebec_CIPPurchaseForAllPreviousBonuses,
                    F_Quebec_PensionPlanContributionsForLastRegularPay,
                    F_Quebec_CIPPurchaseForLastRegularPay,
                    J_Quebec_SpecialDeductions,
                    cppWages,
                    eiWages,
                    ytdGrossWages,
                    ytdCPPWages,
                    ytdEIWages,
                    ytdPPIPPremiums,
                    employeePPIPMaxDolllars,
                    province,
                    out federalTax,
                    out provincialTax
                );
        }
        #endregion
        #region Partial computations

        /// <summary>
        /// Returns the additional-contribution share of a total CPP or QPP contribution, which is C
        /// x 1.0 / total rate, rounded to cents with halves away from zero. Outside Quebec, C =
        /// 59.50 gives 59.50 / 5.95 = 10.00. In Quebec, C = 63.00 gives 63.00 / 6.30 = 10.00.
        /// </summary>
        public decimal F5_Canada_Pension_Plan_Additional_Contribution(decimal C_CanadaPensionPlanContribution, string province)
        {
            // Only the exact string "QC" selects QPP. Any other value, including lowercase, null
            // or empty, falls through to the CPP rate.
            if (province == "QC")
                return System.Math.Round(C_CanadaPensionPlanContribution * (_additionalContributionCppQppTaxRate / _employeeQPPTaxRate), 2, MidpointRounding.AwayFromZero);
            else
                return System.Math.Round(C_CanadaPensionPlanContribution * (_additionalContributionCppQppTaxRate / _employeeCPPTaxRate), 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns the base share, which is C x base rate / total rate. Outside Quebec, 59.50 x
        /// 4.95 / 5.95 = 49.50, and adding F5's 10.00 gives back 59.50. Each share is rounded on
        /// its own, so when both land exactly on a half cent, base plus additional can exceed C by
        /// one cent.
        /// </summary>
        public decimal Canada_Pension_Plan_Base_Contribution(decimal C_CanadaPensionPlanContribution, string province)
        {
            // Uses the same exact "QC" test as F5, so both splits always agree on which plan
            // applies.
            if (province == "QC")
                return System.Math.Round(C_CanadaPensionPlanContribution * (_baseContributionQPPTaxRate / _employeeQPPTaxRate), 2, MidpointRounding.AwayFromZero);
            else
                return System.Math.Round(C_CanadaPensionPlanContribution * (_baseContributionCPPTaxRate / _employeeCPPTaxRate), 2, MidpointRounding.AwayFromZero);
        }
        #endregion
    }
}
