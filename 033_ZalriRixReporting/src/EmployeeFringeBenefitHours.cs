/*
 * Holds one employee's fringe benefit figures within a pay group: the benefit rate and hours,
 * total hours, and an optional payment method code. Both constructors copy their arguments and
 * compute BenefitAmount as rate times hours. Only the second takes a payment method, and it keeps
 * just "E" or "F".
 */
using System;

namespace ZalriRix.Reporting
{
    // Collection of hours and holidays fringe benefit hours for each employee and Pay Group
    public class EmployeeFringeBenefitHours
    {
        public int DeductionRecord { get; set; }
        public decimal PayGroup { get; set; }
        public decimal BenefitRate { get; set; }
        public decimal BenefitHours { get; set; }
        public decimal BenefitAmount { get; set; }
        public decimal AllHours { get; set; }
        public string PaymentMethod { get; set; }

        public EmployeeFringeBenefitHours(int deductionRecord, decimal payGroup, decimal benefitRate, decimal benefitHours, decimal allHours)
        {
            this.DeductionRecord = deductionRecord;
            this.PayGroup = payGroup;
            this.BenefitRate = benefitRate;
            this.BenefitHours = benefitHours;
            this.AllHours = allHours;

            // BenefitAmount is set only here, so a later change to BenefitRate or BenefitHours
            // through their setters does not update it; for example, rate 2.50 and hours 40 give
            // 100.00.
            this.BenefitAmount = benefitRate * benefitHours;
            // Left empty rather than null, so this constructor gives the same result as passing
            // any unrecognised code to the other one.
            this.PaymentMethod = String.Empty;
        }

        public EmployeeFringeBenefitHours(int deductionRecord, decimal payGroup, decimal benefitRate, decimal benefitHours, decimal allHours, string paymentMethod)
        {
            // Any value other than exactly "E" or "F", including null, lowercase or padded text,
            // is replaced with an empty string, so PaymentMethod starts as one of those three
            // values.
            if (paymentMethod != "E" && paymentMethod != "F")
            {
                paymentMethod = String.Empty;
            }
            this.DeductionRecord = deductionRecord;
            this.PayGroup = payGroup;
            this.BenefitRate = benefitRate;
            this.BenefitHours = benefitHours;
            this.AllHours = allHours;

            this.BenefitAmount = benefitRate * benefitHours;
            this.PaymentMethod = paymentMethod;
        }
    }
}
