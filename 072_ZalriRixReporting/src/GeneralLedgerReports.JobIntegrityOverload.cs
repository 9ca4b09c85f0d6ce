/*
 * Gives Rpt01060022 a one-argument form that hands the report lines to its two-argument overload,
 * so callers need not supply a Controller.
 */
using System;

using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;

using ZalriRix.DB;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class GeneralLedgerReports
    {
        #region Rpt01060022
        public static void Rpt01060022(String[] RptLns)
        {
            // The cast selects the Controller overload and passes null, so that overload decides
            // what happens without a controller.
            Rpt01060022(RptLns, (Controller)null);
        }
        #endregion
    }
}
