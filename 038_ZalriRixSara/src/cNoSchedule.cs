/// <summary>
/// Summary description for ocNoSchedule.   This class is basically only intended
/// for use by screen reports or procedures that won't run on a schedule.
/// </summary>
namespace ZalriRix.Sara
{
    /// <summary>
    /// Whether a report may be scheduled is decided entirely by ReportUtilities.CanScheduleReport;
    /// this class adds no rules.
    /// </summary>
    internal class cNoSchedule
    {
        /// <summary>
        /// Can_Schedule_Report
        /// </summary>
        public bool Can_Schedule_Report(string ReportName)
        {
            return ReportManager.ReportUtilities.CanScheduleReport(ReportName);
        }
    }
}
