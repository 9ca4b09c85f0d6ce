/*
 * Holds one employee's pay additions within a pay group: a rate and an hours figure each for
 * regular, overtime and premium time, keyed by a deduction record and pay group. The constructor
 * only stores values and derives no totals.
 */
namespace ZalriRix.Reporting
{
    // Collection of additions for each employee and Pay Group
    internal sealed class PayrollAdds
    {
        public int DeductionRecord { get; set; }
        public decimal PayGroup { get; set; }
        public decimal RegularAddRate { get; set; }
        public decimal RegularHours { get; set; }
        public decimal OvertimeAddRate { get; set; }
        public decimal OvertimeHours { get; set; }
        public decimal PremiumAddRate { get; set; }
        public decimal PremiumHours { get; set; }

        /// <summary>
        /// Every argument is stored unchanged, with no range checks, so zero or negative rates and
        /// hours pass through as given.
        /// </summary>
        public PayrollAdds(int deductionRecord, decimal payGroup, decimal regularAddRate, decimal regularHours, decimal overtimeAddRate, decimal overtimeHours, decimal premiumAddRate, decimal premiumHours)
        {
            this.DeductionRecord = deductionRecord;
            this.PayGroup = payGroup;
            this.RegularAddRate = regularAddRate;
            this.RegularHours = regularHours;
            this.OvertimeAddRate = overtimeAddRate;
            this.OvertimeHours = overtimeHours;
            this.PremiumAddRate = premiumAddRate;
            this.PremiumHours = premiumHours;
        }
    }
}
