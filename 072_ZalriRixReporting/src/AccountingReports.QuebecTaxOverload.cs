/*
 * Adds a one-argument form of Rpt02110031 that passes the report lines on to the overload taking a
 * Controller, with null as the controller.
 */
using System.Windows.Forms;
using ZalriRix;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        public static void Rpt02110031(string[] RptLns)
        {
            // Casting null to Controller makes the call pick the Controller overload.
            Rpt02110031(RptLns, (Controller)null);
        }
    }
}
