/*
 * Lets callers run this report without supplying a Controller.
 */
using ZalriRix.DrillDown;
namespace ZalriRix.Reporting {
public partial class ProjectManagementReports {
public static void Rpt06070431(string[] RptLns) {
// The cast makes null pick the overload taking a Controller.
Rpt06070431(RptLns,(Controller)null);
}
}
}
