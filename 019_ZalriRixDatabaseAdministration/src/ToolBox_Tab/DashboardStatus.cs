namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// The traffic-light state the dashboard shows for one measurement.
    /// </summary>
    internal enum DashboardStatus
    {
        Green,
        Yellow,
        Red,
        NotApplicable,
        FailedTest
    }
}
