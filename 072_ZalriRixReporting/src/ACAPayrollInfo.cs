/*
 * Holds one employee's payroll record (employee, pay period, hours, gross pay and pay type) as
 * plain settable properties with no logic. TotalHours is stored independently and is not computed
 * here from ACAHours1 and ACAHours2.
 */
using System.Runtime.CompilerServices;

namespace ZalriRix.Reporting
{
	public class ACAPayrollInfo
	{
		public bool IsCurrentLoggedInCompany
		{
			get;
			set;
		}

		public decimal PayrollRecordNumber
		{
			get;
			set;
		}

		public decimal EmployeeNumber
		{
			get;
			set;
		}

		public string EmployeeFirstName
		{
			get;
			set;
		}

		public string EmployeeLastName
		{
			get;
			set;
		}

		public string PayPeriodStart
		{
			get;
			set;
		}

		public string PayPeriodEnd
		{
			get;
			set;
		}

		public decimal ACAHours1
		{
			get;
			set;
		}

		public decimal ACAHours2
		{
			get;
			set;
		}

		public decimal TotalHours
		{
			get;
			set;
		}

		public decimal GrossPay
		{
			get;
			set;
		}

		public int PayType
		{
			get;
			set;
		}
	}
}
