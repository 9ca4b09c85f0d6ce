/*
 * Holds the add rates and hours for regular, overtime and premium time under one deduction record
 * and pay group. The constructor only copies its eight arguments and, unlike
 * EmployeeFringeBenefitHours, derives no amount, so any rate-times-hours total must be formed by
 * the caller.
 */
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	internal sealed class PayrollAdds
	{
		public int DeductionRecord
		{
			get;
			set;
		}

		public decimal PayGroup
		{
			get;
			set;
		}

		public decimal RegularAddRate
		{
			get;
			set;
		}

		public decimal RegularHours
		{
			get;
			set;
		}

		public decimal OvertimeAddRate
		{
			get;
			set;
		}

		public decimal OvertimeHours
		{
			get;
			set;
		}

		public decimal PremiumAddRate
		{
			get;
			set;
		}

		public decimal PremiumHours
		{
			get;
			set;
		}

		/// <summary>
		/// Each rate argument comes just before its matching hours argument; swapping two of these
		/// adjacent decimals still compiles and silently mixes up the values.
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
