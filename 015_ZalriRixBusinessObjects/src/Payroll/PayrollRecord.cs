/*
 * Holds one payroll check for an employee: pay period and check dates as strings, pay rates, gross
 * and net pay, tax state and status codes, accrued sick and vacation, and hours and pay broken
 * into regular, overtime and premium.
 */
using System;

namespace ZalriRix.BusinessObjects.Payroll
{
    public class PayrollRecord
    {
        public Decimal RecordNumber { get; set; }
        public Decimal EmployeeNumber { get; set; }
        /// <summary>
        /// The period and check dates are strings, so this class does no date checking or
        /// comparison.
        /// </summary>
        public String PeriodStart { get; set; }
        public String PeriodEnd { get; set; }
        public String CheckDate { get; set; }
        public String CheckNumber { get; set; }
        public Decimal PayRate1 { get; set; }
        public Decimal PayRate2 { get; set; }
        public Decimal PayRate3 { get; set; }
        public Decimal Salary { get; set; }
        public Decimal GrossPay { get; set; }
        public Decimal NetPay { get; set; }
        public Decimal Vacation { get; set; }
        public Decimal PerDiem { get; set; }
        public String TaxState { get; set; }
        public Int32 PayType { get; set; }
        public Int32 Status { get; set; }
        public Int32 QuaterNumber { get; set; }
        public Decimal Advance { get; set; }
        public String IDNumber { get; set; }
        public Decimal AccruedSick { get; set; }
        public Decimal AccruedVacation { get; set; }
        public Decimal VacationHours { get; set; }
        public Int32 DirectDeposit { get; set; }
        public decimal AccruedFederalSick { get; set; }
        public decimal AccruedStandardSick { get; set; }
        /// <summary>
        /// The hours and pay fields are independent; TotalHours is not summed from the regular,
        /// overtime and premium hours, and GrossPay is not summed from the pay parts.
        /// </summary>
        public decimal RegularHours { get; set; }
        public decimal RegularPay { get; set; }
        public decimal OvertimeHours { get; set; }
        public decimal OvertimePay { get; set; }
        public decimal PremiumHours { get; set; }
        public decimal PremiumPay { get; set; }
        public decimal TotalHours { get; set; }
    }
}
