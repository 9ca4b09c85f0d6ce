/*
 * Carries a decimal value, a date held as text, period and year numbers, and three flags as
 * settable properties, with no logic of its own.
 */
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    public class PayrollCheckPosting
    {
        public decimal PayrollRecord { get; set; }
        public string CheckDate { get; set; }
        public int Period { get; set; }
        public int Year { get; set; }
        public bool CantSetPeriodFromDate { get; set; }
        public bool IsLockedPeriod { get; set; }
        public bool PeriodNotInBooks { get; set; }
    }
}
