/*
 * Provides a one-argument Rpt06010121 that passes the report lines to its two-argument overload,
 * with null as the second argument.
 */
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.DataAccess;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        public static void Rpt06010121(string[] RptLns)
        {
            // RptLns is passed on unchecked, so a null array reaches the overload as is.
            Rpt06010121(RptLns, null);
        }
    }
}
