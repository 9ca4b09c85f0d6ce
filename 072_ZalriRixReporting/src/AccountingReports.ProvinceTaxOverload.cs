using ZalriRix.DB;
using DDC = ZalriRix.DrillDown.Controller;
using ZalriRix.StringUtilities;
using DU = ZalriRix.DateUtilities;
using NU = ZalriRix.NumberUtilities;
using PU = ZalriRix.PathUtilities;
using Fu = ZalriRix.FileUtilities;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// This Class contains only Accounting Reports.
    /// </summary>
    public partial class AccountingReports
    {

        /// <summary>
        /// This function retrieves Report to Account for Cost of Goods Sold from the close of previous 
        ///fiscal year to the end of the current fiscal period.This Report show the cecnter assigned and 
        ///both current period and the year to date information.The essential difference between Inventory
        ///Cost Report(Rpt02010019) and this report is that there is no calculation required to debit or 
        ///credit inventory accounts so the report is displayed in only two columns:debit/Owner Withdrawel 
        ///and Credit.Also subaccounts are not displayed in this report and the report matches the deatils 
        ///on the report at microlevel.
        /// </summary>
        public static void  Rpt02110022(string[] RptLns)
        {
            // Delegates to the two-argument overload, passing null in place of a drill-down
            // controller, so the report runs without interactive drill-down. The report lines in
            // RptLns are handed over unchanged; any null or empty handling is left to that
            // overload.
            Rpt02110022(RptLns, null);
        }
    }
}
