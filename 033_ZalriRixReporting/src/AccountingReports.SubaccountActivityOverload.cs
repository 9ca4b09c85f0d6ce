using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;

// ReSharper disable PossibleNullReferenceException
// ReSharper disable InconsistentNaming
namespace ZalriRix.Reporting
{
	/// <summary>
	/// General Ledger Reports
	/// </summary>
	public partial class AccountingReports 
	{
		/// <summary>
		/// Overload without a drill-down controller; it passes null as the controller to the
		/// overload that takes two arguments.
		/// </summary>
		public static void Rpt02040053(string[] RptLns)
		{
			Rpt02040053(RptLns, null);
		}
	}
}
