namespace ZalriRix.DatabaseAdministration.ToolBox_Tab
{
    /// <summary>
    /// A class to hold memory allocation statistics
    /// </summary>
    class MemoryAllocation
    {
        /// <summary>
        /// Gets or Sets the amount of server memory (in Megabytes)
        /// </summary>
        public int ServerMemoryInMB { get; set; }

        /// <summary>
        /// Gets or Sets the amount of SQL Server memory allocation (in Megabytes)
        /// </summary>
        public int SqlMemoryInMB { get; set; }

        /// <summary>
        /// Gets or Sets the percentage of memory in use
        /// </summary>
        public short SqlMemoryPercentage { get; set; }

        /// <summary>
        /// Gets the memory threshold for a "Green" status (in Megabytes)
        /// </summary>
        public int MinSqlMemoryForGreen
        {
            // This is a minimum rather than a maximum, so higher values are better, and this value
            // must stay above the Yellow minimum. 4096 MB is 4 GB, so an allocation of 3000 MB
            // falls between the Yellow and Green thresholds.
            get { return 4096; }
        }

        /// <summary>
        /// Gets the memory threshold for a "Yellow" status (in Megabytes)
        /// </summary>
        public int MinSqlMemoryForYellow
        {
            // 2048 MB is 2 GB. Allocations below this are under the Yellow threshold.
            get { return 2048; }
        }

        /// <summary>
        /// Gets the percentage threshold for the percent of memory allocated by SQL Server
        /// </summary>
        public short MinPercentageForGreen
        {
            // This percentage relates SqlMemoryInMB to ServerMemoryInMB. For example, 4096 MB on a
            // 16384 MB server gives exactly 25 percent.
            get { return 25; }
        }

        /// <summary>
        /// Gets or Sets the test status of the computer's memory allocation
        /// </summary>
        public DashboardStatus Status { get; set; }
    }
}
