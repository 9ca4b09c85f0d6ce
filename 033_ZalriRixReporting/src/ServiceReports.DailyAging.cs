using System;
using System.Data.SqlClient;    // The parameter class is found only in the SqlClient portion of the .Framework library.

using ZalriRix.Reporting;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Report Manager service reports
    /// Type 1000000001 thru 1099999999 
    /// Sequence 1000000001 thru 1090000000 Daily reports
    /// Sequence 1090000001 thru 1092000000 Weekly reports
    /// Sequence 1092000001 thru 1094000000 Monthly reports
    /// Sequence 1094000001 thru 1096000000 Quarterly reports
    /// Sequence 1096000001 thru 1098000000 Semi-Annual reports
    /// Sequence 1098000001 thru 1099999999 Yearly reports
    /// </summary> <remarks>
    /// Report declaration is required in Reports.mdf for every sequence number below.
    /// Sage.100.Contractor.Reporting.dll must be registered with the Service Report Manager,
    /// and with DotNetReportWrapper.MMXApp, prior to testing these reports.
    /// </para> </remarks>
    public partial class ServiceReports
    {
        /// <summary>
        /// Report 11010381 Receivable, Invoice Aging Summaries, Daily, 3 known issues
        /// <list type="bullet">
        ///     <item>
        ///         <description> All known issues from customer 10, and
        ///         <description> Memo record dates not controlled.
        ///         <description> New coding needed for Memo date control.
        ///     </item>
        /// </list>
        /// </summary>
        /// <param name="RptLns">
        ///  RptLns(4) is set from a literal in the report and not from default or 
        ///  user selection.<para />
        ///  Col  Val                 Description
        /// </param> <remarks>
        /// <list type="number">
        ///     <item><term> RptLns(0) </term>
        ///         <description> Remit To address set: true =use second address</description></item>
        ///     <item><term> RptLns(1) </term>
        ///         <description> From Transaction date </description></item>
        ///     <item><term> RptLns(2) </term>
        ///         <description> To Transaction date </description></item>
        ///     <item><term> RptLns(3) </term>
        ///         <description> Aging increment, if Int > 30 then '80' else 'H'</description></item>
        ///     <item><term> RptLns(4) </term>
        ///         <description> Non-system, literal: false= Aging by due date,
        ///                                              true = Aging by invoice date</description></item>
        /// </list> </para>
        /// <para> execute calling a method:
        ///     Rpt11010381(new string[5] { "True","100108","100109","30","False" });
        /// </para>
        /// </remarks>
        public static void Rpt11010381(string[] RptLns)
        {
            // With no controller supplied, this forwards to the overload below with null, so the
            // scheduled service path runs without drill-down. The array is passed on as-is with no
            // length or content checks, so a short array fails inside the builder rather than
            // here.
            Rpt11010381(RptLns, null);
        }
        /// <summary>
        /// Report 11010381 Receivable, Invoice Aging Summaries, Daily, 3 known issues
        /// drillDownController must be returned from the service report manager.
        /// </summary>
        /// <param name="RptLns"> See above. </param>
        /// <param name="drillDownController">For payment History Analysis Report to perform drill down.</param>
        public static void Rpt11010381(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Summary and detail reports share one builder. The last argument is false here and
            // true in Rpt11010391, so swapping it between the two entry points would turn one
            // report into the other while the report number stays the same.
            ReceivableReports.ARSRCombinedInvoiceAgingReport(RptLns, drillDownController, false);
        }
        
        /// <summary>
        /// Report 11010391 Receivable, Invoice Aging Detail, Daily, 3 known issues
        /// <list type="bullet">
        ///     <item>
        ///         <description> All known issues from customer 10, and
        ///         <description> Memo record dates not controlled.
        ///         <description> New coding needed for Memo date control.
        ///     </item>
        /// </list>
        /// </summary>
        /// <param name="RptLns">
        ///  RptLns(4) is set from a literal in the report and not from default or 
        ///  user selection.<para />
        ///  Col  Val                 Description
        /// </param> <remarks>
        /// <list type="number">
        ///     <item><term> RptLns(0) </term>
        ///         <description> Remit To address set: true =use second address</description></item>
        ///     <item><term> RptLns(1) </term>
        ///         <description> From Transaction date </description></item>
        ///     <item><term> RptLns(2) </term>
        ///         <description> To Transaction date </description></item>
        ///     <item><term> RptLns(3) </term>
        ///         <description> Aging increment, if Int > 30 then '80' else 'H'</description></item>
        ///     <item><term> RptLns(4) </term><description> Non-system, literal: true = Show Addr On External Report, 
        ///                                              false = Don't show address</description></item>
        /// </list> </para>
        /// <para> execute calling a method:
        ///     Rpt11010391(new string[5] { "True","100108","100109","30","True" });
        /// </para>
        /// </remarks>
        public static void Rpt11010391(string[] RptLns)
        {
            // This forwards with a null controller in the same way as Rpt11010381. Only the
            // overload below chooses the builder and the detail flag, so a change to how this
            // report is built belongs there and not here.
            Rpt11010391(RptLns, null);
        }
        /// <summary>
        /// Report 11010391 Receivable, Invoice Aging Detail, Daily, 3 known issues
        /// drillDownController must be returned from the service report manager.
        /// </summary>
        /// <param name="RptLns"> See above. </param>
        /// <param name="drillDownController">For payment History Analysis Report to perform drill down.</param>
        public static void Rpt11010391(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The detail report passes true to the combined builder that Rpt11010381 calls with
            // false. RptLns is handed on unchanged, so element 4 means whatever that builder reads
            // at that position, whatever the report's own description says.
            ReceivableReports.ARSRCombinedInvoiceAgingReport(RptLns, drillDownController, true);
        }
        
        /// <summary>
        /// Report 11010386 Receivable, Invoice Aging Summary Long, Daily
        /// Customer provided layout did not account for the optional address print and 
        /// left a large gap between reference procedures and the grid.  A normalizing 
        /// nuance in the 10s to the layout. With the inclusion of year as current, less 1, 
        /// less 2 and older; layout repositioned.
        /// </summary>
        /// <param name="RptLns">
        ///  RptLns(4) is set from a literal in the report and not from default or 
        ///  user selection.<para />
        ///  Col  Val                 Description
        /// </param> <remarks>
        /// <list type="number">
        ///     <item><term> RptLns(0) </term>
        ///         <description>Remit To Address - true =use second remit address
        ///     <item><term> RptLns(1) </term>
        ///         <description>From Date</description></item>
        ///     <item><term> RptLns(2) </term>
        ///         <description>To Date</description></item>
        ///     <item><term> RptLns(3) </term>
        ///         <description>AgingBy</description></item>
        ///     <item><term> RptLns(4) </term>
        ///         <description>PrtAddr</description></item>
        /// </list> </para>
        /// <para> execute calling a method:
        ///     Rpt11010386(new string[5] { "True","20080101","20080131","30","False" })</para>
        /// </remarks>
        public static void Rpt11010386(string[] RptLns)
        {
            // This forwards with a null controller to the overload below. The documented example
            // uses yyyymmdd dates in positions 1 and 2, while the non-long reports show six-digit
            // values in the same positions, so the builder decides how those strings are parsed.
            Rpt11010386(RptLns, null);
        }
        /// <summary>
        /// Report 11010386 Receivable, Invoice Aging Summary Long, Daily
        /// drillDownController must be returned from the service report manager.
        /// </summary>
        /// <param name="RptLns"> See above. </param>
        /// <param name="drillDownController">For payment History Analysis Report to perform drill down.</param>
        public static void Rpt11010386(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The summary Long report passes false to the same Long builder that Rpt11010396 calls
            // with true, so this flag is the only thing that makes the two Long reports differ at
            // this level.
            ReceivableReports.ARSRCombinedInvoiceAgingLongReport(RptLns, drillDownController, false);
        }
        
        /// <summary>
        /// Report 11010396 Receivable, Invoice Aging Detail Long, Daily
        /// Customer provided layout did not account for the optional address print and 
        /// left a large gap between reference procedures and the grid.  A normalizing 
        /// nuance in the 10s to the layout. With the inclusion of year as current, less 1, 
        /// less 2 and older; layout repositioned.
        /// </summary>
        /// <param name="RptLns">
        ///  RptLns(4) is set from a literal in the report and not from default or 
        ///  user selection.<para />
        ///  Col  Val                 Description
        /// </param> <remarks>
        /// <list type="number">
        ///     <item><term> RptLns(0) </term>
        ///         <description> Remit To address set: true =use second address
        ///     <item><term> RptLns(1) </term>
        ///         <description> From FiscalDate</description></item>
        ///     <item><term> RptLns(2) </term>
        ///         <description> To FiscalDate</description></item>
        ///     <item><term> RptLns(3) </term>
        ///         <description> Aging by: Int not 30 or 80 thener 'H'</description></item>
        ///     <item><term> RptLns(4) </term><description> Print Address, True/False?
        ///                         True to enable second address</description></item>
        /// </list> </para>
        /// <para> execute calling a method:
        ///     Rpt11010396(new string[5] { "True","20080101","20080131","30","False" })
        /// </para>
        /// </remarks>
        public static void Rpt11010396(string[] RptLns)
        {
            // This forwards with a null controller to the overload below, the same pattern every
            // report entry point follows. The array is shared with the builder rather than copied
            // here, so any change the builder makes to it is visible to the caller.
            Rpt11010396(RptLns, null);
        }
        /// <summary>
        /// Report 11010396 Receivable, Invoice Aging Detail Long, Daily
        /// drillDownController must be returned from the service report manager.
        /// </summary>
        /// <param name="RptLns"> See above. </param>
        /// <param name="drillDownController">For payment History Analysis Report to perform drill down.</param>
        public static void Rpt11010396(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The Long builder receives true here for the detail variant, the same as Rpt11010391
            // does with the non-long builder. Report 11010386 passes false to the same Long
            // builder, so the last argument alone separates the summary and detail layouts within
            // each builder.
            ReceivableReports.ARSRCombinedInvoiceAgingLongReport(RptLns, drillDownController, true);
        }
        
        /// <summary>
        /// Report 11011041 Job Cost, Job Cost Control Summary, Daily, see known issues
        /// 
        /// </summary>
        /// <param name="RptLns">
        ///  RptLns(4) is set from a literal in the report and not from default or 
        ///  user selection.<para />
        ///  Col  Val                 Description
        /// </param> <remarks>
        /// <list type="number">
        ///     <item><term> RptLns(0) </term>
        ///         <description> From Job</description></item>
        ///     <item><term> RptLns(1) </term>
        ///         <description> To Job</description></item>
        ///     <item><term> RptLns(2) </term>
        ///         <description> Post Batch</description></item>
        ///     <item><term> RptLns(3) </term>
        ///         <description> None</description></item>
        /// </list> </para>
        /// <para> execute calling a method:
        ///     string[] RptLns = new string[3] {"99181","140003","True"} </para>
        /// </remarks>
        public static void Rpt11011041(string[] RptLns)
        {
            // This passes a null controller to the two-argument overload, which must exist
            // elsewhere in this partial class for the call to bind. The documented example array
            // has three elements, so it holds only positions 0 through 2.
            Rpt11011041(RptLns, null);
        }

    }
}
