/*
 * Gives callers without a Controller a one-argument Rpt01060021 that passes the report lines on
 * with a null Controller.
 */
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class GeneralLedgerReports
    {
        public static void Rpt01060021(string[] RptLns)
        {
            // Casting null to Controller makes the call bind to the overload taking a Controller.
            Rpt01060021(RptLns, (Controller)null);
        }
    }
}
