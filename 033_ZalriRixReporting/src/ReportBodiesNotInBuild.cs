using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    // Report bodies that the program's report dispatch names and that stand in no SQL-era part (072
    // holds a few for the file engine, some under other report numbers). Running one stops the
    // report with its name; the scheduled-report runner and 079's coded reports stop the same way.
    public static class ReportBodyNotInBuild
    {
        public static void Stop(string reportBody)
        {
            throw new CustomErrorException("The report body " + reportBody + " is not in this build.");
        }
    }

    public partial class GeneralLedgerReports
    {
        public static void Rpt01030021(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) => ReportBodyNotInBuild.Stop("Rpt01030021");
        public static void Rpt01060022(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) => ReportBodyNotInBuild.Stop("Rpt01060022");
    }

    public partial class AccountingReports
    {
        public static void Rpt02020021(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) => ReportBodyNotInBuild.Stop("Rpt02020021");
        public static void Rpt02020031(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) => ReportBodyNotInBuild.Stop("Rpt02020031");
    }

    public partial class ReceivableReports
    {
        public static void Rpt03100831(string[] RptLns) => ReportBodyNotInBuild.Stop("Rpt03100831");
    }

    public partial class PayrollReports
    {
        public static void Rpt05010241(string[] RptLns) => ReportBodyNotInBuild.Stop("Rpt05010241");
        public static void Rpt05010621(string[] RptLns) => ReportBodyNotInBuild.Stop("Rpt05010621");
    }

    public partial class ProjectManagementReports
    {
        public static void Rpt06010431(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController) => ReportBodyNotInBuild.Stop("Rpt06010431");
    }
}
