using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using System.Windows.Forms;
namespace ZalriRix.Reporting
{
	/// <summary>
	/// Description of specified report creation method.
	/// </summary>
	public partial class AccountingReports
	{
		/// <summary>
		/// Forwards to the two-argument overload with null as its second argument, so this entry
		/// point runs the report without drill-down. The tagged comments below list its sort
		/// selection values, 0 through 3.
		/// </summary>
		public static void Rpt02110032( string[] RptLns	)
		{
			// @processor acct
			// @name Accounts Receivable Trial Balance
			// @description Prints a list of all Customers with a non zero balance and their account totals by Period
			// @args
			// 	Sort Selection
			// 	0	Customer Number - print in Customer Number Order
			// 	1	Customer Name - print in Customer Name Order
			// 	2	Salesperson Number - print in Salesperson Number order
			// 	3	interim - print an abreviated or interim reprot
			// @solo true
			Rpt02110032(	RptLns, null );
		}
	}
}
