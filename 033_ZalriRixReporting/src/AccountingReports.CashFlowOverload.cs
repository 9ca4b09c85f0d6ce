/*
 * Adds a one-argument overload for report 02090021 that passes the report lines to the
 * two-argument Rpt02090021, with null as its second argument.
 */
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.BusinessObjects.ObjectCache;

namespace ZalriRix.Reporting
{
    // Extension - 02090021 - AP Transaction Register w-Check Detail
    public partial class AccountingReports
    {
        public static void Rpt02090021(string[] RptLns)
        {
            Rpt02090021(RptLns, null);
        }
    }
}
