/*
 * Carries the per-employee values that payroll settings and totals are kept in: pay period,
 * position and locales, tax state, quarter-by-quarter Gross, Fica and Med amounts, deductions and
 * the W-4 step entries. Every member is settable with no logic, so nothing sums the quarters or
 * checks any value.
 */
namespace ZalriRix.BusinessObjects.Payroll
{
    public class Employee
    {
        public decimal EmployeeNumber { get; set; }
        public string FullNameFirst { get; set; }
        public int PayPeriod { get; set; }
        public int Position { get; set; }
        public decimal AdvancesDue { get; set; }
        public int PayrollLocale { get; set; }
        public int WorkLocale { get; set; }
        public string TaxState { get; set; }
        /// <summary>
        /// Gross, Fica and Med each have four separate quarter properties, and this type holds no
        /// year total for any of them.
        /// </summary>
        public decimal Qtr1Gross { get; set; }
        public decimal Qtr2Gross { get; set; }
        public decimal Qtr3Gross { get; set; }
        public decimal Qtr4Gross { get; set; }
        public decimal Qtr1Fica { get; set; }
        public decimal Qtr2Fica { get; set; }
        public decimal Qtr3Fica { get; set; }
        public decimal Qtr4Fica { get; set; }
        public decimal Qtr1Med { get; set; }
        public decimal Qtr2Med { get; set; }
        public decimal Qtr3Med { get; set; }
        public decimal Qtr4Med { get; set; }
        public decimal OtherDeduction { get; set; }
        public string DateOfBirth { get; set; }
        public int CompCode { get; set; }
        public decimal DeductionforPrescribedZone { get; set; }
        public decimal LabourSponsoredFunds_FederallyRegistered { get; set; }
        public decimal LabourSponsoredFunds_ProvinciallyRegistered { get; set; }
        public decimal AdditionalTaxWithhold { get; set; }
        public decimal VacationDue { get; set; }

        /// <summary>
        /// IDNumber and ResidenceState sit beside TaxState, so one record can hold a taxed state
        /// that differs from the state of residence.
        /// </summary>
        public string IDNumber { get; set; }
        public string ResidenceState { get; set; }

        /// <summary>
        /// The W4_ members follow the W-4 form's steps by name: the filing status is an int code,
        /// Step 2c is a bool, and the dollar steps are decimals.
        /// </summary>
        public int W4_Step1c_FilingStatus { get; set; }
        public bool W4_Step2c_HasTwoJobs { get; set; }
        public decimal W4_Step3_Dependents { get; set; }
        public decimal W4_Step4a_OtherIncome { get; set; }
        public decimal W4_Step4b_Deductions { get; set; }
        public decimal W4_Step4c_ExtraWithholding { get; set; }
    }
}
