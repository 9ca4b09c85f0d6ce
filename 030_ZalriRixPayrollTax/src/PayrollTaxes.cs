/*
 * Holds payroll tax constants and works out withholding for one paycheck at a time: federal income
 * tax, state income tax chosen by a state code, New York City and Yonkers local tax, and two
 * Oregon local taxes. The instance has to be unlocked first by calling Init with the expected
 * handshake; until then every compute method returns 0. Most compute methods parse the check date
 * and compare it with a cutover to choose between a current and a previous table in TaxTables.
 * When payType is 2 (supplemental pay), many paths apply a flat percentage instead of a table. The
 * federal and state methods add any extra withholding and round to cents with RoundNumber, while
 * the local methods return the table or fixed amount as it comes.
 */
using System;
using Sage.Diagnostics;

namespace ZalriRix.PayrollTax
{
    /// <summary>
    /// Instance state is one initialization flag plus constant rates and limits exposed through
    /// read-only properties. None of the methods in this class write to those constant fields, so
    /// after a successful Init one instance can serve any number of calculations with the same
    /// values.
    /// </summary>
    public class PayrollTaxes
    {
        #region PRIVATE INTERNAL MEMBER VARIABLES

        /// <summary>
        /// Starts false, and only Init sets it. Nothing in the class sets it back to false, so
        /// after one correct handshake the instance stays usable even if Init is later called with
        /// a different string. Each compute method reads it before anything else and returns 0
        /// while it is false, which a caller cannot tell apart from a real zero tax.
        /// </summary>
        private bool isInitialized;

        // Federal Values
        private int _taxYear = 2026;

        /// <summary>
        /// Label for this set of rates and tables, returned as a plain string. Nothing in the class
        /// parses or compares it, so changing it has no effect on any calculation.
        /// </summary>
        public String TaxFileVersion
        {
            get { return _taxFileVersion; }
        }
        private String _taxFileVersion = "2026.4";

        /// <summary>
        /// Returned as the literal string and never parsed here, unlike the check dates passed to
        /// the compute methods, which go through MBDate.GetDateTime.
        /// </summary>
        public String TaxFileDate
        {
            get { return _taxFileDate; }
        }
        private String _taxFileDate = "03/01/2026";

        /// <summary>
        /// The year the built-in values cover. The compute methods never read it; each one carries
        /// its own cutover date in code, so changing this value moves no table switch.
        /// </summary>
        public int TaxYear
        {
            get { return _taxYear; }
        }

        // SOCIAL SECURITY Employee Taxes
        public decimal EmployeeSocialSecurityTaxRate
        {
            get { return _employeeSocialSecurityTaxRate; }
        }
        /// <summary>
        /// (decimal)6.2 converts a double literal to decimal. That conversion keeps at most 15
        /// significant digits, so short values like 6.2, 1.45, .9 or .11 arrive as exact decimals.
        /// The m suffix, used on the prior year dollar limit, skips the conversion altogether.
        /// </summary>
        decimal _employeeSocialSecurityTaxRate = (decimal)6.2; // 6.2 %

        /// <summary>
        /// Wage base for the employee share. 184500 times 6.2 percent is exactly 11439, the value
        /// held in EmployeeSocialSecurityMaxDollars, so the wage base, the rate and the dollar cap
        /// have to be changed together to stay consistent.
        /// </summary>
        public decimal EmployeeSocialSecurityMaxWage
        {
            get { return _employeeSocialSecurityMaxWage; }
        }
        decimal _employeeSocialSecurityMaxWage = 184500; // max wage
        
        /// <summary>
        /// Dollar cap on employee tax for the year, equal to the wage base times the rate as worked
        /// through on EmployeeSocialSecurityMaxWage.
        /// </summary>
        public decimal EmployeeSocialSecurityMaxDollars
        {
            get { return _employeeSocialSecurityMaxDollars; }
        }
        decimal _employeeSocialSecurityMaxDollars = 11439; // 11439 max taxes

        // PRIOR YEAR Employee SOCIAL SECURITY Taxes
        public decimal PriorYearSocialSecurityMaxWage
        {
            get { return _priorYearSocialSecurityMaxWage; }
        }
        decimal _priorYearSocialSecurityMaxWage = 176100; // max wage

        public decimal PriorYearSocialSecurityMaxDollars
        {
            get { return _priorYearSocialSecurityMaxDollars; }
        }
        decimal _priorYearSocialSecurityMaxDollars = 10918.20m; // 10918.2 max taxes

        // SOCIAL SECURITY Employer Taxes
        public decimal EmployerSocialSecurityTaxRate
        {
            get { return _employerSocialSecurityTaxRate; }
        }
        decimal _employerSocialSecurityTaxRate = (decimal)6.2; // 6.2 %
                
        /// <summary>
        /// Employer wage base, paired with EmployerSocialSecurityMaxDollars: 184500 times 6.2
        /// percent gives the 11439 held there.
        /// </summary>
        public decimal EmployerSocialSecurityMaxWage
        {
            get { return _employerSocialSecurityMaxWage; }
        }
        decimal _employerSocialSecurityMaxWage = 184500; // max wage

        public decimal EmployerSocialSecurityMaxDollars
        {
            get    { return _employerSocialSecurityMaxDollars; }
        }
        decimal _employerSocialSecurityMaxDollars = 11439; // 11439 max taxes

        // Employee Medicare Taxes
        public decimal EmployeeMedicareTaxRate
        {
            get { return _employeeMedicareTaxRate; }
        }
        decimal _employeeMedicareTaxRate = (decimal)1.45; // 1.45 %

        /// <summary>
        /// Zero stands for no cap rather than a cap of zero, so any code that applies this limit
        /// has to treat 0 as unlimited. The same rule holds for the dollar maximum below and for
        /// both employer Medicare limits.
        /// </summary>
        public decimal EmployeeMedicareMaxWage
        {
            get { return _employeeMedicareMaxWage; }
        }
        decimal _employeeMedicareMaxWage = 0; // no maximum
        
        public decimal EmployeeMedicareMaxDollars
        {
            get { return _employeeMedicareMaxDollars; }
        }
        decimal _employeeMedicareMaxDollars = 0; // 0 max taxes

        // Employer Medicare Taxes
        public decimal EmployerMedicareTaxRate
        {
            get { return _employerMedicareTaxRate; }
        }
        decimal _employerMedicareTaxRate = (decimal)1.45; // 1.45 %
                
        public decimal EmployerMedicareMaxWage
        {
            get { return _employerMedicareMaxWage; }
        }
        decimal _employerMedicareMaxWage = 0; // no maximum
        
        public decimal EmployerMedicareMaxDollars
        {
            get { return _employerMedicareMaxDollars; }
        }
        decimal _employerMedicareMaxDollars = 0; // 0 max taxes

        // Additional Medicare Taxes
        public decimal AdditionalMedicareTaxThreshold(int taxYear)
        {
            return _additionalMedicareTaxThreshold;
        }
        decimal _additionalMedicareTaxThreshold = 200000;
        
        /// <summary>
        /// Held as a percentage like the other rates. .9 means 0.9 percent, so 50000 of wages above
        /// the threshold would come to 450.
        /// </summary>
        public decimal AdditionalMedicareTaxRate(int taxYear)
        {
            return _additionalMedicareTaxRate;
        }
        decimal _additionalMedicareTaxRate = (decimal).9; // .9 %

        // Oregon State wide transit tax (metro SHS)
        public decimal OregonStatewideTransitTaxRate
        {
            get { return _oregonStatewideTransitTaxRate; }
        }
        decimal _oregonStatewideTransitTaxRate = (decimal).1; // 0.1 %

        // VERMONT CHILD CARE CONTRIBUTION
        public decimal VermontChildCareContribution_EmployeeRate
        {
            get { return _vermontChildCareContribution_EmployeeRate; }
        }
        decimal _vermontChildCareContribution_EmployeeRate = (decimal).11; // 0.11 %

        public decimal VermontChildCareContribution_EmployerRate
        {
            get { return _vermontChildCareContribution_EmployerRate; }
        }
        decimal _vermontChildCareContribution_EmployerRate = (decimal).33; // 0.33 %

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Initializer to be run before calculation methods
        /// </summary>
        public void Init(String handshake)
        {
            // Sets the flag only when handshake matches the fixed string exactly. The string
            // comparison is ordinal and case-sensitive. A null argument simply fails the match
            // without throwing, and a failed match leaves an earlier successful call in force.
            if (handshake == "FUZZYSAUSAGE")
                isInitialized = true;
        }


        /// <summary>
        /// This function calculates Federal income taxes on the current pay
        /// </summary>
        public decimal ComputeFederalTax(
            String checkDate,
            Int32 payType,
            decimal grossPay,
            decimal fixedRate,
            Int32 annualNumberPayPeriods,
            Int32 maritalStatus,
            Int32 federalAllowances,
            decimal additionalFederalWithholding,
            Int32 w4_Step1c_FilingStatus,       
            bool w4_Step2c_HasTwoJobs,          
            decimal w4_Step3_Dependents,        
            decimal w4_Step4a_OtherIncome,      
            decimal w4_Step4b_Deductions,       
            decimal W4_Step4c_ExtraWithholding) 
        {
            // taxes ends up as a fixed amount, a flat supplemental amount or a table result, plus
            // the chosen extra withholding, rounded to cents. Both the allowance-style inputs and
            // the W4 step inputs are passed to TaxTables, which decides how they are used; this
            // method only picks the table.
            decimal taxes = 0;

            // Returns 0 before Init has succeeded, before any input is read, so an uninitialized
            // instance never fails on a bad check date.
            if (isInitialized == false)
                return 0;

            // A positive fixedRate is used as the tax amount itself, not multiplied by grossPay: a
            // fixedRate of 50 gives 50 on any gross, and extra withholding is then added below.
            // Zero or a negative value falls through to the calculated paths.
            if (fixedRate > 0)
            {
                taxes = fixedRate;
            }
            else
            {
                // MBDate parses the check date string, and .Date cuts it to midnight so the time
                // of day never moves a check across the cutover. Parsing happens only when no
                // fixed amount is set, so a bad date string paired with a positive fixedRate is
                // never read.
                DateTime dxCheckDate = ZalriRix.DateUtilities.MBDate.GetDateTime(checkDate).Date;
                // Cutover between the current and previous federal tables. Checks dated on or
                // after it use TaxTables.Federal.
                DateTime tableOfRequest = new DateTime(2026, 1, 1);

                // payType 2 means supplemental pay. It skips the tables entirely, so allowances,
                // filing status and the W4 steps have no effect on it. Example: grossPay 1234.57
                // times 0.22 is 271.6054, which rounds to 271.61.
                if (payType == 2) // FLAT RATE (22%) for supplemental pay types
                {
                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal)0.22, 2); 
                }
                else // Regular pay type
                {       

                    // DateTime.Compare returns zero or more when the check date is the cutover day
                    // or later. A check dated on the cutover day itself therefore already uses the
                    // current table.
                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                    {
                        taxes = TaxTables.Federal(grossPay, annualNumberPayPeriods, maritalStatus, federalAllowances, w4_Step1c_FilingStatus, w4_Step2c_HasTwoJobs, w4_Step3_Dependents, w4_Step4a_OtherIncome, w4_Step4b_Deductions);
                    }
                    else
                    {
                        // Takes the same argument list as the current table, so the choice between
                        // the two rests on the check date alone.
                        taxes = TaxTables.Federal_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, federalAllowances, w4_Step1c_FilingStatus, w4_Step2c_HasTwoJobs, w4_Step3_Dependents, w4_Step4a_OtherIncome, w4_Step4b_Deductions);
                    }
                }
            }

            // A filing status above zero makes the Step 4c extra withholding replace
            // additionalFederalWithholding outright, even when Step 4c is 0. Example: with status
            // 1, additionalFederalWithholding 25 and Step 4c 10, only 10 is added, not 35. With
            // status 0 the 25 is added and Step 4c is not used.
            if (w4_Step1c_FilingStatus > 0)
            {
                // if there is a conversion to the new 2019 calcuation, the additional amount must be converted into the new 2019 text field.
                additionalFederalWithholding = W4_Step4c_ExtraWithholding;
            }

            // Rounding runs once more after the addition, so a table result with more than two
            // decimals is rounded together with the extra amount. The flat-rate path was already
            // rounded, and this second pass leaves it unchanged. The extra withholding is also
            // added on top of a fixedRate amount.
            taxes = PayrollTaxes.RoundNumber(taxes + additionalFederalWithholding, 2);
            return taxes;
        }

        /// <summary>
        /// This function calculates State income taxes on the current pay
        /// </summary>
       public decimal ComputeStateTax(
            String checkDate,
            Int32 payType,
            String taxState,
            decimal grossPay,
            decimal fixedRate,
            decimal federalWithholding,
            decimal thisCheckFica,
            decimal ytdFica,
            Int32 annualNumberPayPeriods,
            Int32 maritalStatus,
            Int32 stateAllowances,
            Int32 additionalStateAllowances,
            decimal additionalStateWithholding,
            Int32 tableNumber,
            decimal employeeNumber,
            Int32 w4_Step1c_FilingStatus, // idaho
            decimal annualAllowance // colorado and iowa
           )
        {
            // taxes holds the result of the matching state case. After the switch, whatever it
            // holds gets additionalStateWithholding added and is rounded to cents, and the default
            // case is no exception.
            decimal taxes = 0;
            DateTime xCheckDate;
            DateTime newEffectiveDate;

            // For Compatibility with Maryland  & Delaware State Data Entry
            // "MD_DE" resident_installed is a "MARYLAND_INSTALLED" Delaware table 
            bool resident_installed;

            // Returns 0 before Init has succeeded. In that case the additional state withholding
            // is not added either.
            if (isInitialized == false)
                return 0;

            // The check date is parsed once, before the try block, so a parse failure here is not
            // logged by the catch below. Every case that switches tables compares against this one
            // value.
            DateTime dxCheckDate = ZalriRix.DateUtilities.MBDate.GetDateTime(checkDate).Date;

            // Only the state dispatch is guarded. Any exception raised inside a case is logged and
            // rethrown, so the additional withholding step after the block runs only when the
            // switch finishes normally.
            try
            {
                // taxState is matched exactly and case-sensitively against two-letter codes plus
                // the combined code MD_DE. A lowercase code or a null goes to default and yields 0
                // before additional withholding.
                switch (taxState)
                {
                    // The Alabama table receives federalWithholding, so the federal tax for the
                    // same check has to be computed first and passed in.
                    case "AL":
                        // Pattern shared by every case except AZ, MS and MD_DE: a positive
                        // fixedRate becomes the whole state tax for the check, skipping both the
                        // supplemental rate and the tables. The additional withholding is still
                        // added after the switch.
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // ALABAMA CHECK DATE DETEREMINES EFFECTIVE TABLE
                            xCheckDate = new DateTime(2022, 1, 1).Date;

                            // Alabama has no date split. Supplemental pay gets 5 percent rounded
                            // to cents, so 1000 gives 50.00, and regular pay always uses the
                            // single Alabama table with tableNumber and federalWithholding.
                            if (payType == 2) // FLAT RATE (5%)
                            {
                                taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).05, 2);
                            }
                            else // Regular pay type
                            {
                                taxes = TaxTables.Alabama(grossPay, annualNumberPayPeriods, tableNumber, stateAllowances, federalWithholding);
                            }
                        }

                        break;
                    case "AR":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // ARKANSAS CHECK DATE DETEREMINES EFFECTIVE TABLE
                            DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                            // Both sides of the date test apply 3.9 percent, so the supplemental
                            // amount is the same either side of the cutover: 1500 gives 58.50.
                            if (payType == 2) // FLAT RATE (3.9%
                            {
                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).039, 2);  // .039 > 01/01/2025
                                }
                                else
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).039, 2);  // .039 < 01/01/2025
                                }
                            }
                            else // Regular pay type
                            {
                                // Regular Arkansas pay picks the current or previous table by the
                                // same cutover. Only the allowance count is passed, not marital
                                // status.
                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = TaxTables.Arkansas(grossPay, annualNumberPayPeriods, stateAllowances);
                                }
                                else
                                {
                                    taxes = TaxTables.Arkansas_PreviousTable(grossPay, annualNumberPayPeriods, stateAllowances);
                                }
                            }
                        }
                        break;
                    // Arizona has no fixedRate test in this case. fixedRate goes straight to
                    // TaxTables.Arizona along with grossPay, and neither payType nor the check
                    // date affects the result.
                    case "AZ":
                        newEffectiveDate = new DateTime(2010, 7, 1);
                        taxes = TaxTables.Arizona(grossPay, fixedRate);
                        break;
                    case "CA":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // CALIFORNIA CHECK DATE DETEREMINES EFFECTIVE TABLE
                            DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                            // Supplemental California pay is 10.23 percent rounded to cents, the
                            // same on both sides of the cutover: 2000 gives 204.60.
                            if (payType == 2) // FLAT RATE (10.23%)
                            {
                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).1023, 2);  // .1023 > 01/01/2025
                                }
                                else
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).1023, 2);  // .1023 < 01/01/2025
                                }
                            }
                            else // Regular pay type
                            {
                                // Regular California pay passes marital status, allowances and
                                // additional allowances to whichever table the check date selects.
                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = TaxTables.California(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, additionalStateAllowances);
                                }
                                else
                                {
                                    taxes = TaxTables.California_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, additionalStateAllowances);
                                }
                            }
                        }

                        break;
                    case "CO":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // COLORADO CHECK DATE DETEREMINES EFFECTIVE TABLE
                            DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                            // Colorado rounds supplemental tax to whole dollars (0 places) rather
                            // than cents. 1234.56 times .044 is 54.32064, which becomes 54, and
                            // the final rounding to cents keeps it at 54.00.
                            if (payType == 2) // FLAT RATE (4.4%)
                            {
                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0440, 0);  // 04.4% 01/01/2026
                                }
                                else
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0440, 0);  // 04.4% 7/1/2025
                                }
                            }
                            else // Regular pay type
                            {
                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    // The Colorado tables take annualAllowance in place of
                                    // stateAllowances. The same parameter also feeds the Iowa
                                    // tables.
                                    taxes = TaxTables.Colorado(grossPay, annualNumberPayPeriods, maritalStatus, annualAllowance);
                                }
                                else
                                {
                                    taxes = TaxTables.Colorado_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, annualAllowance);
                                }
                            }
                        }

                        break;
                    // Connecticut uses one table for every check date and pay type, so
                    // supplemental pay goes through the regular calculation. tableNumber is passed
                    // in place of marital status and allowances.
                    case "CT":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // CONNECTICUT CHECK DATE DETEREMINES EFFECTIVE TABLES
                            xCheckDate = new DateTime(2024, 1, 1).Date;
                            taxes = TaxTables.Connecticut(grossPay, annualNumberPayPeriods, tableNumber);
                        }

                        break;
                    // DC uses one table whatever the check date or pay type, with marital status
                    // and allowances.
                    case "DC":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // DC CHECK DATE DETEREMINES EFFECTIVE TABLE
                            xCheckDate = new DateTime(2018, 1, 1).Date;
                            taxes = TaxTables.DistrictOfColumbia(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                        }
                        break;
                    // Delaware also uses a single table, and supplemental pay takes the regular
                    // path. The Maryland-installed Delaware variant is handled separately under
                    // MD_DE.
                    case "DE":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // DE CHECK DATE DETEREMINES EFFECTIVE TABLE
                            xCheckDate = new DateTime(2018, 1, 1).Date;
                            taxes = TaxTables.Delaware(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                        }
                        break;
                    // Georgia supplemental pay is 5.19 percent rounded to whole dollars: 1000
                    // gives 51.90, which becomes 52. There is no date split, and regular pay uses
                    // the single Georgia table.
                    case "GA":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // GEORGIA CHECK DATE DETEREMINES EFFECTIVE TABLE
                            xCheckDate = new DateTime(2024, 7, 1).Date;

                            if (payType == 2) // FLAT RATE (5.19
                            {
                                taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0519, 0);  // 5.19 01/01/2023
                            }
                            else // Regular pay type
                            {
                                taxes = TaxTables.Georgia(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, additionalStateAllowances);
                            }
                        }

                        break;
                    // Hawaii has no supplemental branch, so payType 2 uses the same date-selected
                    // table as regular pay.
                    case "HI":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // HAWAII CHECK DATE DETEREMINES EFFECTIVE TABLE
                            DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                            if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                            {
                                taxes = TaxTables.Hawaii(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, additionalStateAllowances);
                            }
                            else
                            {
                                taxes = TaxTables.Hawaii_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, additionalStateAllowances);
                            }
                        }

                        break;
                    // Iowa has no supplemental branch either. Its tables take both stateAllowances
                    // and annualAllowance.
                    case "IA":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // IOWA CHECK DATE DETEREMINES EFFECTIVE TABLE
                            DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                            if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                            {
                                taxes = TaxTables.Iowa(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, annualAllowance );
                            }
                            else
                            {
                                taxes = TaxTables.Iowa_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, annualAllowance);
                            }
                        }

                        // Null the Additional Withholding when no Annual Allowance is given.
                        if (annualAllowance == 0)
                        {
                            // The reset runs after the tax is set, even when a fixedRate was used.
                            // With annualAllowance 0, a fixed amount of 40 and additional
                            // withholding of 15, the result is 40.00, not 55.00.
                            additionalStateWithholding = 0;
                        }

                        break;
                    // Braces around a case body give its local variables their own scope. The
                    // break inside them still ends the switch as usual.
                    case "ID":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // IDAHO CHECK DATE DETEREMINES EFFECTIVE TABLE
                                xCheckDate = new DateTime(2024, 5, 1).Date;

                                // Idaho supplemental pay is 5.3 percent rounded to whole dollars,
                                // so 1000 gives 53. There is no date split, and regular pay always
                                // uses the single Idaho table.
                                if (payType == 2) // FLAT RATE (5.3)
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0530, 0);  // 5.3% 05/01/2023 
                                }
                                else // Regular pay type
                                {
                                    taxes = TaxTables.Idaho(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                }
                            }

                            break;
                        }
                    // Illinois has no supplemental branch. Allowances and additional allowances go
                    // to the table that the check date selects.
                    case "IL":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // ILLINOIS CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = TaxTables.Illinois(grossPay, annualNumberPayPeriods, stateAllowances, additionalStateAllowances);
                                }
                                else
                                {
                                    taxes = TaxTables.Illinois_PreviousTable(grossPay, annualNumberPayPeriods, stateAllowances, additionalStateAllowances);
                                }
                            }

                            break;
                        }
                    // Indiana follows the same shape as Illinois: no supplemental branch, and
                    // allowances plus additional allowances go to a date-selected table.
                    case "IN":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // INDIANA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0) 
                                {
                                    taxes = TaxTables.Indiana(grossPay, annualNumberPayPeriods, stateAllowances, additionalStateAllowances);
                                }
                                else
                                {
                                    taxes = TaxTables.Indiana_PreviousTable(grossPay, annualNumberPayPeriods, stateAllowances, additionalStateAllowances);
                                }
                            }

                            break;
                        }
                    // Kansas supplemental pay is 5 percent rounded to whole dollars, and the
                    // midpoint goes up: 1010 gives 50.5, which becomes 51.
                    case "KS":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // KANSAS CHECK DATE DETEREMINES EFFECTIVE TABLE
                                xCheckDate = new DateTime(2024, 7, 1).Date;

                                if (payType == 2) // FLAT RATE (5)
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).05, 0);  // 5 % 07/01/2024
                                }
                                else // Regular pay type
                                {
                                    taxes = TaxTables.Kansas(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                }
                            }

                            break;
                        }
                    // Kentucky's supplemental rate changes at the cutover: 3.5 percent on or after
                    // it and 5 percent before, both rounded to whole dollars, so 1000 gives 35 or
                    // 50.
                    case "KY":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // KENTUCKY CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (3.5 >- 2026, 5 > 01/01/2024)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).035, 0);  // 3.5 % 01/01/2026
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).05, 0);   //   5 % 01/01/2024
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Kentucky(grossPay, annualNumberPayPeriods, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Kentucky_PreviousTable(grossPay, annualNumberPayPeriods, stateAllowances);
                                    }
                                }
                            }
                        }

                            // This break sits outside the case's braces. It still ends the case
                            // the same way as in the others.
                            break;
                    // Louisiana has no supplemental branch. Marital status and allowances go to
                    // the table that the check date selects.
                    case "LA":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // LOUISIANA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = TaxTables.Louisiana(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                }
                                else
                                {
                                    taxes = TaxTables.Louisiana_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                }
                            }

                            break;
                        }
                    // Massachusetts also receives year-to-date FICA and this check's FICA, so
                    // those amounts have to be known before the state tax is asked for.
                    case "MA":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // MASSACHUSETTS CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = TaxTables.Massachusetts(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, additionalStateAllowances, ytdFica, thisCheckFica);
                                }
                                else
                                {
                                    taxes = TaxTables.Massachusetts_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, additionalStateAllowances, ytdFica, thisCheckFica);
                                }
                            }

                            break;
                        }
                    case "MD":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // MARYLAND CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                // The supplemental rate is .0875 plus however much the employee's
                                // local rate, looked up by tableNumber, exceeds the local rate
                                // returned for table 10. Math.Max keeps the addition from going
                                // negative. Example: local rates of .032 and .0225 give .0875 +
                                // .0095 = .097, so 1000 becomes 97 in whole dollars. Both sides of
                                // the date test use the same formula.
                                if (payType == 2)
                                {
                                    decimal MD_60000_LocalRate = TaxTables.Maryland_GetLocalTaxRateForCounty(10, 0, 0);
                                    decimal EmployeeLocalRate = TaxTables.Maryland_GetLocalTaxRateForCounty(tableNumber, 0, 0);

                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * ((decimal).0875 + Math.Max(0, EmployeeLocalRate - MD_60000_LocalRate)), 0);   // 0.0875 2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * ((decimal).0875 + Math.Max(0, EmployeeLocalRate - MD_60000_LocalRate)), 0);  // 0.0875 < 2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    // Plain Maryland sets resident_installed to false. MD_DE sets
                                    // it to true and otherwise calls the same tables with the same
                                    // arguments, so for regular pay this flag is the only
                                    // difference between the two codes.
                                    resident_installed = false;

                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Maryland(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, tableNumber, employeeNumber, resident_installed, false);
                                    }
                                    else
                                    {
                                        // The current and previous Maryland tables get opposite
                                        // values in the last argument, false for the current table
                                        // and true for the previous one, both here and under
                                        // MD_DE.
                                        taxes = TaxTables.Maryland_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, tableNumber, employeeNumber, resident_installed, true);
                                    }
                                }
                            }

                            break;
                        }
                    // MD_DE skips the fixedRate and payType tests entirely, so a fixed amount has
                    // no effect and supplemental pay uses the table. resident_installed is
                    // assigned here before use, which C# requires because the variable is declared
                    // without a value.
                    case "MD_DE":
                        {
                            resident_installed = true;

                            DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                            if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                            {
                                taxes = TaxTables.Maryland(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, tableNumber, employeeNumber, resident_installed, false);
                            }
                            else
                            {
                                taxes = TaxTables.Maryland_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, tableNumber, employeeNumber, resident_installed, true);
                            }
                        }
                        break;
                    // Maine supplemental pay is 6.5 percent from the cutover and 5 percent before
                    // it, rounded to whole dollars, so 1000 gives 65 or 50.
                    case "ME":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // MAINE CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (6.5% >= 2026, 5 < 2024)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).065, 0);  // 6.5 % 2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).05, 0);   // 5.0 % 2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Maine(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Maine_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                }
                            }

                            break;
                        }
                    // Michigan supplemental pay is 4.25 percent rounded to cents on both sides of
                    // the cutover: 1000.10 gives 42.504250, which becomes 42.50. The Michigan
                    // tables take no marital status.
                    case "MI":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // MICHIGAN CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (4.25 )
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0425, 2);  // 4.25%  2026-07-08
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0425, 2);  // 4.25% <  2026-07-08
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Michigan(grossPay, annualNumberPayPeriods, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Michigan_PreviousTable(grossPay, annualNumberPayPeriods, stateAllowances);
                                    }
                                }
                            }

                            break;
                        }
                    // Minnesota supplemental pay is 6.25 percent rounded to whole dollars: 1000
                    // gives 62.5, which rounds away from zero to 63.
                    case "MN":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // MINNESOTA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (6.25%
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0625, 0);  // 6.25%  2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0625, 0);  // 6.25% <  2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Minnesota(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Minnesota_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                }
                            }

                            break;
                        }
                    // Missouri supplemental pay is 4.7 percent rounded to whole dollars, so 1000
                    // gives 47. The Missouri tables take marital status but no allowance count.
                    case "MO":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // MISSOURI CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (4.7%
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).047, 0);  // 4.7 %
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).047, 0);  // 4.7 %
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Missouri(grossPay, annualNumberPayPeriods, maritalStatus);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Missouri_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus);
                                    }
                                }
                            }

                            break;
                        }
                    // Mississippi has no fixedRate test in this case. fixedRate goes to both
                    // tables along with the other inputs, and payType is not consulted, so
                    // supplemental pay is computed by the table.
                    case "MS":
                        xCheckDate = new DateTime(2026, 1, 1).Date;

                        if (DateTime.Compare(dxCheckDate, xCheckDate) >= 0)
                        {
                            taxes = TaxTables.Mississippi(grossPay, annualNumberPayPeriods, maritalStatus, fixedRate);
                        }
                        else
                        {
                            taxes = TaxTables.Mississippi_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, fixedRate);
                        }

                        break;
                    // Montana supplemental pay uses Math.Ceiling instead of RoundNumber, so any
                    // fraction of a dollar rounds up: 1000.10 times .05 is 50.005, which becomes
                    // 51. The Montana tables take marital status but no allowances.
                    case "MT":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // MONTANA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (5 )
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = Math.Ceiling(grossPay * (decimal).05);  // 5% 2026-01-01
                                    }
                                    else
                                    {
                                        taxes = Math.Ceiling(grossPay * (decimal).05);  // 5% 2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Montana(grossPay, annualNumberPayPeriods, maritalStatus);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Montana_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus);
                                    }
                                }
                            }

                            break;
                        }
                    // North Carolina's supplemental rate changes at the cutover, rounded to whole
                    // dollars: on 1000 it gives 40.9, shown as 41, on or after the cutover, and
                    // 43.5, shown as 44, before it.
                    case "NC":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // NORTH CAROLINA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (4.09 >=2026, 4.35 < 2026)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal)(.0409), 0);  // 4.09 %  2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0435, 0);  // 4.35 %  2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.NorthCarolina(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.NorthCarolina_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                }
                            }

                            break;
                        }
                    // North Dakota supplemental pay is 1.5 percent in whole dollars, so 1000 gives
                    // 15. North Dakota is the only state case here whose tables receive
                    // w4_Step1c_FilingStatus.
                    case "ND":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // NORTH DAKOTA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (1.5)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).015, 0);  // 1.5% 2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).015, 0);   // 1.5% 2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.NorthDakota(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, w4_Step1c_FilingStatus);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.NorthDakota_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, w4_Step1c_FilingStatus);
                                    }
                                }
                            }

                            break;
                        }
                    // Nebraska supplemental pay is 3.5 percent from the cutover and 5 percent
                    // before, rounded to cents, so 1000 gives 35.00 or 50.00. The Nebraska tables
                    // also receive tableNumber.
                    case "NE":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // NEBRASKA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (3.5 >- 01/01/2026, 5 < 2024)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).035, 2);  // 3.50 %  2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).05, 2);    // 5.00 %  2024-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Nebraska(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, tableNumber);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Nebraska_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, tableNumber);
                                    }
                                }
                            }

                            break;
                        }
                    // New Jersey uses one table for every date and pay type, and tableNumber is
                    // passed along with marital status and allowances.
                    case "NJ":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // NEW JERSEY CHECK DATE DETEREMINES EFFECTIVE TABLE
                            DateTime newEffDate = new DateTime(2020, 1, 1).Date;
                            // ASSUMES IN-STATE RESIDENCE W/WORK
                            taxes = TaxTables.NewJersey(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, tableNumber);
                        }

                        break;
                    // New Mexico supplemental pay is 5.9 percent rounded to cents: 1234 gives
                    // 72.806, which becomes 72.81. The New Mexico tables take marital status only,
                    // not allowances.
                    case "NM":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // NEW MEXICO CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (5.9 )(01/01/2026)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).059, 2);  // 5.9 %  2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).059, 2);   // 5.9 %  2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.NewMexico(grossPay, annualNumberPayPeriods, maritalStatus);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.NewMexico_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus);
                                    }
                                }
                            }

                            break;
                        }
                    // This case covers state tax only; city tax is computed separately by
                    // ComputeNewYorkCityTax and ComputeYonkersCityTax. Supplemental pay is 11.7
                    // percent in cents, so 1000 gives 117.00.
                    case "NY":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // NEW YORK CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (11.7%)(01/01/2026) TX: 88.21192  (11.7  01/01/2022)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).117, 2);  // 11.7% 2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).117, 2);  // 11.7% 2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.NewYork(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.NewYork_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                }
                            }

                            break;
                        }
                    // Ohio supplemental pay is 2.75 percent from the cutover and 3.5 percent
                    // before, in cents, so 1000 gives 27.50 or 35.00. The Ohio tables take
                    // allowances but no marital status.
                    case "OH":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // OHIO CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (2.75 >= 2026, 3.5 < 2024)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0275, 2);  //2.75% 2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).035, 2);  // 3.5% 2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Ohio(grossPay, annualNumberPayPeriods, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Ohio_PreviousTable(grossPay, annualNumberPayPeriods, stateAllowances);
                                    }
                                }
                            }

                            break;
                        }
                    // Oklahoma supplemental pay is 4.5 percent from the cutover and 4.75 percent
                    // before, in cents, so 1000 gives 45.00 or 47.50.
                    case "OK":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // OKLAHOMA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (2025-07 0.045)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).045, 2);  // 4.50% 2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0475, 2); // 4.75% 2025-07-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Oklahoma(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Oklahoma_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                }
                            }
                        }

                        break;
                    // Oregon supplemental pay is 8 percent rounded to whole dollars: 1234 gives
                    // 98.72, which becomes 99.
                    case "OR":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // OREGON CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (payType == 2) // FLAT RATE (8.0%)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).080, 0);  // 8.0% 2026-01-01
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0800, 0); // 8.0% 2026-01-01
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        // Oregon state tax depends on federalWithholding, so
                                        // federal tax has to be computed first. Both trailing
                                        // flags are false here, whereas the Metro SHS and
                                        // Multnomah PFA methods below call the same Oregon table
                                        // with one of the two flags set to true.
                                        taxes = TaxTables.Oregon(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, federalWithholding, false, false);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Oregon_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, federalWithholding, false, false);
                                    }
                                }
                            }

                            break;
                        }
                    // Pennsylvania uses grossPay alone: no pay periods, allowances or marital
                    // status, and no supplemental branch, so every pay type goes through the same
                    // table.
                    case "PA":
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // PENNSYLVANIA CHECK DATE DETEREMINES EFFECTIVE TABLE
                            xCheckDate = new DateTime(2024, 1, 1).Date;
                            taxes = TaxTables.Pennsylvania(grossPay);
                        }

                        break;
                    // Puerto Rico uses a single table with allowances, additional allowances and
                    // tableNumber, and has no supplemental branch.
                    case "PR":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // PUERTO RICO CHECK DATE DETEREMINES EFFECTIVE TABLE
                                xCheckDate = new DateTime(2014, 1, 1).Date;
                                taxes = TaxTables.PuertoRico(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances, additionalStateAllowances, tableNumber);
                            }

                            break;
                        }
                    case "RI":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // RHODE ISLAND CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                // Rhode Island supplemental pay is 5.99 percent in cents on both
                                // sides of the cutover, so 1000 gives 59.90.
                                if (payType == 2) // FLAT RATE FALSE (5.99)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0599, 2);  // 5.99% 07/01/2007, RENAMED 01/01/2026
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0599, 2);  // 5.99% 07/01/2007, RENAMED 01/01/2026
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.RhodeIsland(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.RhodeIsland_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                }
                            }

                            break;
                        }
                    // South Carolina has no supplemental branch. Only allowances are passed, with
                    // no marital status.
                    case "SC":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // SOUTH CAROLINA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = TaxTables.SouthCarolina(grossPay, annualNumberPayPeriods, stateAllowances);
                                }
                                else
                                {
                                    taxes = TaxTables.SouthCarolina_PreviousTable(grossPay, annualNumberPayPeriods, stateAllowances);
                                }
                            }

                            break;
                        }
                    // Utah uses one table for every check date and pay type.
                    case "UT":
                        {
                        if (fixedRate > 0)
                        {
                            taxes = fixedRate;
                        }
                        else
                        {
                            // UTAH CHECK DATE DETEREMINES EFFECTIVE TABLE
                            DateTime newEffDate = new DateTime(2024, 6, 1).Date;
                            taxes = TaxTables.Utah(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                        }

                        break;
                    }
                    case "VA":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // VIRGINIA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2024, 4, 1).Date;

                                // Virginia has no date split for either pay type. Supplemental pay
                                // is 5.75 percent in cents, so 1000 gives 57.50, and regular pay
                                // always uses the single Virginia table.
                                if (payType == 2) // FLAT RATE (5.75%)
                                {
                                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0575, 2);  // 5.75% 2024-04-01
                                }
                                else // Regular pay type
                                {
                                    taxes = TaxTables.Virginia(grossPay, annualNumberPayPeriods, stateAllowances, additionalStateAllowances);
                                }
                            }

                            break;
                        }
                    case "VT":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // VERMONT CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

                                // Vermont supplemental pay is 6.6 percent in cents on both sides
                                // of the cutover, so 1000 gives 66.00.
                                if (payType == 2) // FLAT RATE (6.6% > 2026)
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).066, 2);  // 6.6% 01/01/2026
                                    }
                                    else
                                    {
                                        taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).066, 2);  // 6.6% 01/01/2026
                                    }
                                }
                                else // Regular pay type
                                {
                                    if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                    {
                                        taxes = TaxTables.Vermont(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                    else
                                    {
                                        taxes = TaxTables.Vermont_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                    }
                                }
                            }

                            break;
                        }
                    // Wisconsin uses one table for every date and pay type, with marital status
                    // and allowances.
                    case "WI":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                //WISCONSIN CHECK DATE DETEREMINES EFFECTIVE TABLE
                                // ASSUMES IN-STATE WORK
                                xCheckDate = new DateTime(2022, 1, 1).Date;
                                taxes = TaxTables.Wisconsin(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);

                             }

                            break;
                        }
                    // West Virginia switches tables at a later cutover than the other states in
                    // this method, so checks dated between the two cutovers still use the previous
                    // West Virginia table. There is no supplemental branch.
                    case "WV":
                        {
                            if (fixedRate > 0)
                            {
                                taxes = fixedRate;
                            }
                            else
                            {
                                // WEST VIRGINIA CHECK DATE DETEREMINES EFFECTIVE TABLE
                                DateTime tableOfRequest = new DateTime(2026, 3, 1).Date;

                                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                                {
                                    taxes = TaxTables.WestVirginia(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                }
                                else
                                {
                                    taxes = TaxTables.WestVirginia_PreviousTable(grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                                }
                            }

                            break;
                        }
                    // Any code with no case, such as TX, lands here with 0. Additional withholding
                    // is still added after the switch, so an extra 10 returns 10.00.
                    default:
                        taxes = 0;
                        break;
                } // end of state switch
            }
            catch (Exception e)
            {
                // The exception is logged with empty extra text and then rethrown as a plain
                // Exception. That new exception carries the caught exception's message, and its
                // inner exception is the one the caught exception held, so callers see neither the
                // original exception type nor the original exception.
                Log.Exception(e, "", "");
                throw new Exception(e.Message, e.InnerException);
            }

            // Calculate rounded value for taxes
            taxes = PayrollTaxes.RoundNumber(taxes + additionalStateWithholding, 2);

            // Every path that reaches this return has the additional state withholding added and
            // is rounded to cents, fixed amount or not. A whole-dollar flat amount of 44 plus an
            // extra 2.50 returns 46.50.
            return taxes;
        }

        /// <summary>
        /// This function calculates New York State income taxes on the current pay - NYC Resident, non-resident
        /// </summary>
        public decimal ComputeNewYorkCityTax(
           String checkDate,
           Boolean isResident,
           Int32 payType,
           decimal grossPay,
           Int32 annualNumberPayPeriods,
           Int32 maritalStatus,
           Int32 stateAllowances
          )
        {
            // Unlike the state method, this one takes no fixed amount and no additional
            // withholding, so the caller gets only the table or flat amount.
            decimal taxes = 0;

            // Returns 0 before Init has succeeded, before the check date is parsed.
            if (isInitialized == false)
                return 0;

            // The check date is cut to midnight as in the other methods, so the cutover test
            // compares whole days.
            DateTime dxCheckDate = ZalriRix.DateUtilities.MBDate.GetDateTime(checkDate).Date;

            // NEW YORK CITY CHECK DATE DETEREMINES EFFECTIVE TABLE
            DateTime tableOfRequest = new DateTime(2026, 1, 1).Date;

            // Supplemental NYC pay is 4.25 percent on both sides of the cutover, and isResident is
            // not read on this path, so residents and non-residents alike get 42.50 on 1000.
            if (payType == 2) // FLAT RATE (4.25)
            {
                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                {
                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0425, 2);  // 4.25 %
                }
                else
                {
                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0425, 2);  // 4.25 %
                }
            }
            else // Regular pay type
            {
                // Regular pay returns the table result without RoundNumber, so any rounding of
                // this amount is left to TaxTables.
                if (DateTime.Compare(dxCheckDate, tableOfRequest) >= 0)
                {
                    taxes = TaxTables.NewYorkCity(isResident, grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                }
                else
                {
                    taxes = TaxTables.NewYorkCity_PreviousTable(isResident, grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
                }
            }

            return taxes;
        }

        /// <summary>
        /// This function calculates New York Yonkers City income taxes on the current pay - Yonkers Resident, non-resident
        /// </summary>
        public decimal ComputeYonkersCityTax(
           String checkDate,
           Boolean isResident,
           Int32 payType,
           decimal grossPay,
           Int32 annualNumberPayPeriods,
           Int32 maritalStatus,
           Int32 stateAllowances
          )
        {
            // No check date is passed, so there is no table switch: the same Yonkers table and
            // flat rates apply to every date.
            decimal taxes = 0;

            // Returns 0 before Init has succeeded.
            if (isInitialized == false)
                return 0;

            // Supplemental Yonkers pay depends on residency. Residents pay 1.95975 percent, so
            // 1000 gives 19.5975, rounded to 19.60; non-residents pay .5 percent, so 1000 gives
            // 5.00.
            if (payType == 2) // FLAT RATE)
            {
                if (isResident == true)
                {
                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).0195975, 2);  // 1.95975 %
                }
                else
                {
                    taxes = PayrollTaxes.RoundNumber(grossPay * (decimal).005, 2);  // .5 % non-resident
                }
            }
            else // Regular pay type
            {
                // Regular pay passes residency to the Yonkers table and returns its result without
                // further rounding.
                taxes = TaxTables.YonkersCity(isResident, grossPay, annualNumberPayPeriods, maritalStatus, stateAllowances);
            }
            return taxes;
        }

        /// <summary>
        /// OREGON METRO SHS
        /// This function calculates Oregon metro SHS income taxes on the current pay - Resident, non-resident
        /// </summary>

        public decimal ComputeOregonMetroSHS(
            bool isResident,
            Int32 payType,
            decimal subjectWage,
            Int32 annualNumberPayPeriods,
            decimal federalWithholding,
            decimal employeeFixedAmount
            )
        {
            // The result is 0, the employee's fixed amount, or the Oregon table result, and none
            // of these is rounded here. No check date is taken, so there is no table switch.
            decimal taxes = 0;

            // Returns 0 before Init has succeeded.
            if (isInitialized == false)
                return 0;

            // SDI 23.06.141 - Don't tax Supplemental pay types set to a fixed amount
            if (payType == 2)
            {
                // For supplemental pay, a positive fixed amount means no tax on that check at all.
                // Supplemental pay with no fixed amount goes on to the table below.
                if (employeeFixedAmount > 0)
                {
                    // Return zero if set to fixed amount
                    return 0;
                }
            }
            else if (employeeFixedAmount > 0)
            {
                // For any other pay type, a positive fixed amount is returned as the tax itself,
                // unrounded. Zero or a negative amount falls through to the table.
                return employeeFixedAmount;
            }

            // The table is always called with marital status 2 and zero allowances, whatever the
            // employee's own values, plus federalWithholding, which therefore has to be computed
            // first. The first flag is true and the second false, the reverse of the Multnomah
            // method; the state case passes both as false.
            taxes = TaxTables.Oregon(subjectWage, annualNumberPayPeriods, 2, 0, federalWithholding, true, false);

            return taxes;
        }

        /// <summary>
        /// OREGON MULTNOMAH COUNTY PFA
        /// This function calculates Multnomah County income taxes on the current pay - Resident, non-resident
        /// </summary>
        public decimal ComputeOregonMultnomahCountyPFA(
            bool isResident,
            Int32 payType,
            decimal subjectWage,
            Int32 annualNumberPayPeriods,
            decimal federalWithholding,
            decimal employeeFixedAmount
            )
        {
            // Same shape as ComputeOregonMetroSHS: 0 before Init, 0 for supplemental pay with a
            // fixed amount, the fixed amount itself for other pay types, otherwise the Oregon
            // table.
            decimal taxes = 0;

            if (isInitialized == false)
                return 0;

            // SDI 23.06.141 - Don't tax Supplemental pay types set to a fixed amount
            if (payType == 2)
            {
                // A positive fixed amount on supplemental pay returns 0 here, just as in the Metro
                // SHS method.
                if (employeeFixedAmount > 0)
                {
                    // Return zero if set to fixed amount
                    return 0;
                }
            }
            else if (employeeFixedAmount > 0)
            {
                // For non-supplemental pay, the fixed amount is returned unrounded as the whole
                // tax.
                return employeeFixedAmount;
            }

            // Same fixed marital status 2, zero allowances and federalWithholding as the Metro SHS
            // call, but with the first flag false and the second true.
            taxes = TaxTables.Oregon(subjectWage, annualNumberPayPeriods, 2, 0, federalWithholding, false, true);

            return taxes;
        }




        #endregion

        #region INTERNAL HELPERS

        /// <summary>
        /// Rounds to Decs places with midpoints going away from zero, rather than to even as
        /// Math.Round does by default. 2.345 becomes 2.35, and 62.5 at 0 places becomes 63, where
        /// banker's rounding would give 2.34 and 62. Negative values mirror this, so -2.345 becomes
        /// -2.35. Decs must be between 0 and 28, or Math.Round throws ArgumentOutOfRangeException.
        /// </summary>
        internal static decimal RoundNumber(decimal Num, int Decs)
        {
            // All calculations use midpoint equals away from zero. If check data is being
            // copied from another another program that rounds differently you will get a
            // tax result that is also different.
            return Math.Round(Num, Decs, MidpointRounding.AwayFromZero);
        }
        #endregion
    }
}
