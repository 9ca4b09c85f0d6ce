/*
 * Holds one fringe benefit line for a deduction record and pay group, and derives BenefitAmount
 * once in the constructor as rate times hours (e.g. 2.50 × 40 = 100.00).
 */
namespace ZalriRix.Reporting
{
	public class EmployeeFringeBenefitHours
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

		public decimal BenefitRate
		{
			get;
			set;
		}

		public decimal BenefitHours
		{
			get;
			set;
		}

		public decimal BenefitAmount
		{
			get;
			set;
		}

		public decimal AllHours
		{
			get;
			set;
		}

		public EmployeeFringeBenefitHours(int deductionRecord, decimal payGroup, decimal benefitRate, decimal benefitHours, decimal allHours)
		{
			this.DeductionRecord = deductionRecord;
			this.PayGroup = payGroup;
			this.BenefitRate = benefitRate;
			this.BenefitHours = benefitHours;
			this.AllHours = allHours;
			// Decimal multiplication throws OverflowException on overflow with or without checked.
			// BenefitAmount is not recomputed if BenefitRate or BenefitHours are set later.
			checked
			{
				this.BenefitAmount = benefitRate * benefitHours;
			}
		}
	}
}
