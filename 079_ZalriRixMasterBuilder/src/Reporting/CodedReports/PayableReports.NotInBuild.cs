namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class PayableReports
	{
		// Stands in no SQL-era part; running it stops the report with its name.
		public static void Rpt04030521(string[] RptLns)
		{
			ZalriRix.Reporting.ReportBodyNotInBuild.Stop("Rpt04030521");
		}
	}
}
