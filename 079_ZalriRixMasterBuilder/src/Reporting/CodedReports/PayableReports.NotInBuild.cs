namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class PayableReports
	{
		// Stands in no SQL-era part; running it stops the report with its name.
		public static void Rpt04030521(string[] RptLns)
		{
			throw new ZalriRix.ReportManager.CustomErrorException("The report body Rpt04030521 is not in this build.");
		}
	}
}
